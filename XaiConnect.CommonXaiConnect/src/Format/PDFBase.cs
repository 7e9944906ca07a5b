/*
 * Empty type that can be read from XML under a root element named Base.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    [XmlRootAttribute("Base")]
    public class PdfBase
    {
        public PdfBase()
        {

        }
    }
}
