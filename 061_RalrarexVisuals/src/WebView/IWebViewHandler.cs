using System;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Wpf;

namespace Ralrarex.Visuals.WebView
{
    public interface IWebViewHandler : IDisposable
    {
        /// <summary>
        /// Event argument carries the new value of IsNavigating.
        /// </summary>
        event EventHandler<bool> NavigatingChanged;

        event EventHandler<bool> PageLoadedChanged;

        event EventHandler<WebViewInitStates> InitializationStateChanged;

        /// <summary>
        /// Invoked when the page sends a web message.
        /// Note that this event does not get raised for messages that are sent via the ExecuteScript method.
        /// For details see https://docs.microsoft.com/en-us/microsoft-edge/webview2/how-to/communicate-btwn-web-native.
        /// </summary>
        event EventHandler<JsonElement> WebMessageReceived;
        
        WebView2CompositionControl WebViewControl { get; }

        /// <summary>
        /// False when the WebView2 runtime is not installed; the control cannot then be used.
        /// </summary>
        bool WebViewRuntimeAvailable { get; }

        bool IsPageLoaded { get; }

        bool IsNavigating { get; }

        /// <summary>
        /// Must complete with Success before NavigateTo works.
        /// </summary>
        Task InitializeAsync();

        void NavigateTo(string url);

        void Resume();

        /// <summary>
        /// Async because WebView2 suspension completes later; call Resume to continue.
        /// </summary>
        Task Suspend();
    }
    
    public enum WebViewInitStates
    {
        NotStarted,
        Initializing,
        Success,
        Error
    }
}
