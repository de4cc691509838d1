using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace hybridTest
{
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Provides easy access to the graphics memory manager of the Phone
        /// Application.
        /// </summary>
        /// <returns>The memory manager for the Phone Application.</returns>
        public Microsoft.Xna.Framework.Content.ContentManager Content { get; private set; }

        /// <summary>
        /// Provides easy access to the framework timer of the Phone Application.
        /// </summary>
        /// <returns>The timer for the Phone Application.</returns>
        public GameTimer FrameworkDispatcherTimer { get; private set; }

        /// <summary>
        /// Provides easy access to the services of the Phone Application.
        /// </summary>
        /// <returns>The services for the Phone Application.</returns>
        public AppServiceProvider Services { get; private set; }


        /// <summary>
        /// Initializes the singleton application object. This is the first line
        /// of authored code executed, and as such is the logical equivalent of
        /// main() or WinMain().
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // XNA initialization
            InitializeXnaApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against running setup twice. Creating a second frame would drop the handlers
            // attached to the first.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is assigned only after the first navigation completes, so the splash
            // screen stays up until the first page can render.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

        #region Initialize XNA Application

        /// <summary>
        /// Do not add any additional code to this method
        /// </summary>
        private void InitializeXnaApplication()
        {
            // Create the service provider for the application
            Services = new AppServiceProvider();

            // Obtain the graphics device service provided by the GamePage, and
            // add it to the services provided.
            foreach (var service in ApplicationLifetimeObjects)
                if (service is IGraphicsDeviceService)
                    Services.AddService(typeof(IGraphicsDeviceService), service);

            // Set up the content manager
            Content = new ContentManager(Services, "Content");

            // Create the timer used to run the XNA framework.
            FrameworkDispatcherTimer = new GameTimer();
            // FrameworkDispatcher.Update must run regularly while XNA services such as audio are
            // in use. This ticks it once per frame.
            FrameworkDispatcherTimer.FrameAction += FrameworkDispatcherFrameAction;
            // Started from the App constructor, so it runs for the whole application lifetime, not
            // per page.
            FrameworkDispatcherTimer.Start();
        }

        /// <summary>
        /// Indicates that the XNA framework should update.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for the FrameAction event.</param>
        private void FrameworkDispatcherFrameAction(object sender, EventArgs e)
        {
            // XNA requires this call on a Silverlight host in place of a Game loop. Without it,
            // XNA events and sound state stop advancing.
            Microsoft.Xna.Framework.FrameworkDispatcher.Update();
        }

        #endregion

    }
}
