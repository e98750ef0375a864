/*
 * Carries one project submission: owner, names, domain, yes/no traits, writing language, summary,
 * plan, two attachment links and executing agency, plus evaluation questions and an assignment
 * flag for performance evaluation.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json; 

namespace RenbeBex.Models.Ibda
{
    public class IbdaProjectData
    {
        #region Data Members

        public long UserID { get; set; }
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public string ProjectEnglishName { get; set; }
        public int ProjectDomainID { get; set; }
        public bool IsContainProduct { get; set; }
        public bool IsApplyTest { get; set; }
        public bool IsProjectComplementary { get; set; }
        public bool IsHavingTrainingInResearchAndInnovation { get; set; }
        public bool IsOutputsOfEvvalixSummerPrograms { get; set; }

        public string ProjectWritinglanguage { get; set; }
        public string ProjectSummery { get; set; }
        public string ProjectPlan { get; set; }    

        /// <summary>
        /// Both links are plain strings; nothing here checks their format.
        /// </summary>
        public string AttachmentOneURL { get; set; }
        public string AttachmentTwoURL { get; set; }

        public string ExecutingAgencyName { get; set; }

        #endregion

        #region Performance Evaluation Data Members

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<IbdaProjectQuestion> IbdaProjectQuestions { get; set; }

        public bool IsAssigned { get; set; }

        #endregion
    }
}
