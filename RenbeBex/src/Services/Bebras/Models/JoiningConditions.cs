/*
 * Holds what a user supplies to join, each property marked [Required] for data-annotation
 * validation.
 */
using System.ComponentModel.DataAnnotations;
using RenbeBex.Models;
using RenbeBex.Services.Bebras.Contracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.CommonLookups;
using Microsoft.AppCenter.Crashes;

namespace RenbeBex.Services.Bebras.Models
{
    public class JoiningConditions
    {
        /// <summary>
        /// These two flags start as true, so a new instance already has them set.
        /// </summary>
        [Required] public bool JobConditions { get; set; } = true;
        [Required] public bool Message { get; set; } = true;
        [Required] public bool IsTelecomUser { get; set; }
        [Required] public string IdientificationNumber { get; set; }
        [Required] public AccountType AccountType { get; set; }
    }
}
