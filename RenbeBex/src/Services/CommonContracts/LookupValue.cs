/*
 * A lookup option whose Name and Id are read and written through the inherited ApiObject
 * extended-property helpers, each given a set of alternative key names, while the other properties
 * are plain. Name, Id, IsSelected, Color and Value carry JsonIgnore, so Newtonsoft.Json leaves
 * them out. ToString returns Name, so a control that shows the object shows its name.
 */
using System.Drawing;
using Newtonsoft.Json;

namespace RenbeBex.Services.CommonContracts
{
    public class LookupValue:ApiObject
    {
        private readonly string[] _nameProps;
        private readonly string[] _idProps;

        public LookupValue()
        {
            _nameProps = new[] { "ArabicName", "Name", "Value" };
            _idProps = new[] { "ID", "Id" };
        }

        [JsonIgnore]
        public string Name
        {
            get =>GetExtendedProp<string>(_nameProps);
            set => SetExtendedProp(value, _nameProps);
        }

        [JsonIgnore]
        public int Id
        {
            get => GetExtendedProp<int>(_idProps);
            set => SetExtendedProp(value,_idProps);
        }
        public string EnglishName { get; set; }
        public string Code { get; set; }

        [JsonIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Unselected items are white and selected ones light gray, worked out again on each read.
        /// </summary>
        [JsonIgnore]
        public Color Color => !IsSelected ? Color.White : Color.LightGray;

        [JsonIgnore]
        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
