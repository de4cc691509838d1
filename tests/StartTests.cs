/*
 * Checks the app that a launched device builds and the service provider it registers. Start must
 * make the app current, set its root frame as the root visual and share one provider with its
 * content. It must also show the main menu's three buttons in order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Xunit;

namespace hybridTest.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainMenuThroughRootVisual()
        {
            var device = Phone.Start();

            Assert.Same(device.App, Application.Current);
            Assert.Same(device.App.RootFrame, Application.Current.RootVisual);
            Assert.Same(device.App.Services, device.App.Content.ServiceProvider);
            Assert.NotNull(device.App.FrameworkDispatcherTimer);
            Assert.IsType<MainPage>(device.App.RootFrame.Content);
            Assert.Equal(new[] { "Button \"Play\"", "Button \"Instructions\"", "Button \"High Scores\"" }, Phone.Screen(device));
        }

        [Fact]
        public void ServiceProviderHoldsOneServiceOfEachType()
        {
            var services = new AppServiceProvider();
            var provider = new AppServiceProvider();
            services.AddService(typeof(IServiceProvider), provider);

            Assert.Same(provider, services.GetService(typeof(IServiceProvider)));
            // A second service for a type already held, or a service that is not of the type it is
            // registered under, throws ArgumentException, while removing a type that is absent
            // does nothing.
            Assert.Throws<ArgumentException>(() => services.AddService(typeof(IServiceProvider), new AppServiceProvider()));
            Assert.Throws<ArgumentException>(() => services.AddService(typeof(string), provider));
            Assert.Null(services.GetService(typeof(string)));
            services.RemoveService(typeof(string));
            services.RemoveService(typeof(IServiceProvider));
            Assert.Null(services.GetService(typeof(IServiceProvider)));
        }
    }
}
