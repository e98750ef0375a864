/*
 * Flat summary row for one project, keyed by a string code. Traits such as IsSaudi,
 * IsContainProduct and IsApplyTest are ints here, while IbdaProjectData holds the matching traits
 * as bools.
 */
using System.Diagnostics.CodeAnalysis;
using RenbeBex.Behaviors;

namespace RenbeBex.Models.Ibda
{
    public class IbdaProjectDataSummary
    {
        #region Data Members

        public string ProjectCode { get; set; }
        public int ProjectDomainID { get; set; }
        public int genderID { get; set; }
        public int EducationAdministrationID { get; set; }
        public int ProjectStatusID { get; set; }
        public int AssignStatus { get; set; }
        public string ProjectWritinglanguage { get; set; }
        public int IsSaudi { get; set; }
        public int IsContainProduct { get; set; }
        public int IsApplyTest { get; set; }
        public int IsComplementary { get; set; }

        #endregion
    }
}
