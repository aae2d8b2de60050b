/*
 * Describes one floor of a project with a name, environment label, dimensions and image path. Name
 * and ImagePath raise PropertyChanged when set; the other properties do not.
 */
using lanlaZa.Tools.Serialization.eRTLS;
using lanlaZa.Tools.UI;

namespace lanlaZa.Model.eRTLS
{
    public class ErtlsFloor : NotifyChangedBase
    {
        private string m_ImagePath = string.Empty;
        private string m_Name = string.Empty;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; OnPropertyChanged(nameof(Name)); }
        }

        public string Environment { get; set; } = string.Empty;

        public double Length { get; set; }

        public double Breadth { get; set; }

        public string ImagePath
        {
            get { return m_ImagePath; }
            set { m_ImagePath = value; OnPropertyChanged(nameof(ImagePath)); }
        }

        public ErtlsFloor() { }

        /// <summary>
        /// Copies all five values from another floor into this instance, so bound views keep the
        /// same object and receive change events for Name and ImagePath.
        /// </summary>
        public void UpdateFrom(ErtlsFloor otherFloor)
        {
            Name = otherFloor.Name;
            Environment = otherFloor.Environment;
            Length = otherFloor.Length;
            Breadth = otherFloor.Breadth;
            ImagePath = otherFloor.ImagePath;
        }
    }
}
