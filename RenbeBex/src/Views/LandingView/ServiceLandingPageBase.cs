/*
 * Abstract landing-page model that each service fills in with its name, visuals, alert text and an
 * async loader for its command list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Models;
using RenbeBex.Services.General.Contracts;
using Xamarin.Forms;

namespace RenbeBex.Views.LandingView
{
    public abstract class ServiceLandingPageBase : NotifyPropertyChange
    {
        public ServiceSimpleInfo ServiceInfo { get; private set; }

        public abstract string ServiceName { get; }
        public abstract ImageSource InfoGraphicImage { get; }
        public abstract string HtmlIntroduction { get; }
        public abstract bool IsFirstLoad { get; }
        /// <summary>
        /// Supplies the async routine that builds the command list.
        /// </summary>
        public abstract Func<Task<List<CommandData>>> LoadCommandsFunction { get; }

        public abstract string AlertMessage { get; set; }

        /// <summary>
        /// Stores the info and returns the same instance, so the call can be chained after
        /// construction.
        /// </summary>
        public ServiceLandingPageBase WithServiceInfo(ServiceSimpleInfo info)
        {
            ServiceInfo = info;
            return this;
        }
    }
}
