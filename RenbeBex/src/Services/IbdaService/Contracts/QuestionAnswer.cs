/*
 * One answer option of a question. Only IsSelected raises change notifications, and IbdaQuestion
 * listens to them for question 2 to recompute its agency flag.
 */
using System;
using RenbeBex.Models;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class QuestionAnswer :  NotifyPropertyChange
    {
        public int AnswerID { get; set; }
        public int QuestionID { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// IsNothing is an int, not a bool.
        /// </summary>
        public int IsNothing { get; set; }
        /// <summary>
        /// Typed Object, so any JSON value is accepted.
        /// </summary>
        public Object QuestionAnswerID { get; set; }

        bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
        
    }
}
