/*
 * Buttons request the app link the app was opened with and the deferred app link data; both
 * results go to HandleResult.
 */
namespace Facebook.Unity.Example
{
    using Facebook.Unity;

    internal class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            // IsMobile is checked before Button, so off mobile the deferred-link button is never
            // drawn.
            if (Constants.IsMobile && this.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}
