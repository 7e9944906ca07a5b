/*
 * Pairs an EEPROM column enum with a value held as a string, mapped to XML, and implements
 * ICloneable.
 */
using System;
using System.Xml.Serialization;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class EepromInfo : ICloneable
    {
        [XmlElement("Column")]
        public CommonEnum.EepromColumn Column { get; set; }
        /// <summary>
        /// 書き込み値
        /// </summary>
        [XmlElement("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Copies both members into a new instance. Strings are immutable, so changing the copy's
        /// Value does not affect the source.
        /// </summary>
        public object Clone()
        {
            return new EepromInfo()
            {
                Column = Column,
                Value = Value,
            };
        }
    }
}
