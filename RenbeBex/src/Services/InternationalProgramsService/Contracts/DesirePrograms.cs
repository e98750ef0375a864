/*
 * Carries one program choice tied to a desire and a registration, and inherits from
 * NotifyPropertyChange. Name and Order write through the inherited SetProperty. DesireID,
 * ProgramID, RegistrationID and IsComplete are plain auto-properties that never pass through it.
 * All keys are optional and are dropped from the JSON when null.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    using System.Net.Http;
    using System.CodeDom.Compiler;

    public class DesirePrograms : RenbeBex.Models.NotifyPropertyChange
    {
        /// <summary>
        /// Backing fields exist only for the two properties routed through SetProperty, which takes
        /// the field by reference.
        /// </summary>
        private string _name;

        private int? _order;

        /// <summary>Gets or sets the identifier.</summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DesireID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DesireID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ProgramID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ProgramID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("RegistrationID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name
        {
            get => _name;

            // Assigning directly to _name would bypass whatever SetProperty does in the base
            // class.
            set => this.SetProperty(ref _name, value);
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Order", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Order
        {
            get => _order;
            set => this.SetProperty(ref _order, value);
        }

        /// <summary>
        /// IsComplete is a nullable bool, so a missing key reads as null rather than false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsComplete", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComplete { get; set; }
    }
}
