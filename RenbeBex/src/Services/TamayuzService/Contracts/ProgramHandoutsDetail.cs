/*
 * Holds one attachment URL belonging to a program handout, together with creator and modifier ids,
 * timestamps and system-period fields, on top of whatever ApiObject supplies.
 */
using System;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class ProgramHandoutsDetail : ApiObject
    {
        public int ID { get; set; }
        public int ProgramHandoutID { get; set; }
        public string AttachmentURL { get; set; }
        public DateTime Created { get; set; }
        public int CreatedBy { get; set; }
        public DateTime Modified { get; set; }
        public int ModifiedBy { get; set; }
        public int SystemPeriodID { get; set; }
        public bool IsCurrentSystemPeriod { get; set; }
    }
}
