/*
 * Offerwall ad client contract: Show takes a unit id and returns a bool, while outcomes arrive
 * through events, each with a Background twin of the same argument type.
 */
using System;
using Zalnotro.Model;

namespace Zalnotro.Internal.Interface
{
    internal interface IOfferwallAdClient
    {
        event EventHandler<ShowResult> OnOpened;
        event EventHandler<ShowResult> OnClosed;
        event EventHandler<ShowFailure> OnFailedToShow;
        event EventHandler<ShowResult> OnOpenedBackground;
        event EventHandler<ShowResult> OnClosedBackground;
        event EventHandler<ShowFailure> OnFailedToShowBackground;        
        bool Show(string unitId);
    }
}
