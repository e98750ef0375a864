/*
 * Models one English degree option as a bindable object whose name and value setters go through
 * the inherited SetProperty.
 */
using RenbeBex.Models;

namespace RenbeBex.Views.Tamyouz.Registration
{
    public class EnglishDegree : NotifyPropertyChange
    {
        /// <summary>
        /// Plain auto-property: unlike the name and value, setting it does not go through
        /// SetProperty.
        /// </summary>
        public int DegreeID { set; get; }
        private string _degreeName;
        public string DegreeName
        {
            set { SetProperty(ref _degreeName, value); }
            get { return _degreeName; }
        }

        private decimal _degreeValue;
        public decimal DegreeValue
        {
            set { SetProperty(ref _degreeValue, value); }
            get { return _degreeValue; }
        }
    }
}
