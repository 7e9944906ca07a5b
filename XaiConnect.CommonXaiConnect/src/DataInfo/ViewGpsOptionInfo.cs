/*
 * Holds GPS view options: a horizontal accuracy limit and a maximum walking speed, each paired
 * with a flag that switches it on, plus one more flag. Clone copies all five values.
 */
using System;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class ViewGpsOptionInfo : ICloneable
    {
        public bool IsValidHorizontalAccuracy { get; set; }
        public int HorizontalAccuracy { get; set; }
        public bool IsValidMaxWalkingSpeed { get; set; }
        public double MaxWalkingSpeed { get; set; }
        public bool IsValidMaxWalkingFlag { get; set; }

        /// <summary>
        /// By default every flag is off, the accuracy is 5 and the speed is 4.0, so each limit
        /// keeps a value even while it is disabled.
        /// </summary>
        public ViewGpsOptionInfo()
        {
            IsValidHorizontalAccuracy = false;
            HorizontalAccuracy = 5;
            IsValidMaxWalkingSpeed = false;
            MaxWalkingSpeed = 4.0;
            IsValidMaxWalkingFlag = false;
        }

        #region ICloneable メンバ

        /// <summary>
        /// Sets each property explicitly. A new property must be added here, or the copy takes the
        /// constructor default.
        /// </summary>
        public object Clone()
        {
            ViewGpsOptionInfo info = new ViewGpsOptionInfo();
            info.IsValidHorizontalAccuracy = this.IsValidHorizontalAccuracy;
            info.HorizontalAccuracy = this.HorizontalAccuracy;
            info.IsValidMaxWalkingSpeed = this.IsValidMaxWalkingSpeed;
            info.MaxWalkingSpeed = this.MaxWalkingSpeed;
            info.IsValidMaxWalkingFlag = this.IsValidMaxWalkingFlag;
            return info;
        }

        #endregion
    }
}
