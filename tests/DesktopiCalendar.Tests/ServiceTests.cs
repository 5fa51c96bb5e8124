/*
 * Runs the app's network clients against a StandIn HTTP service on 127.0.0.1. A class fixture
 * starts one service on a free port for all tests of the class, and each test points the general
 * and weather service URLs at it. The tests cover QR code sign-in through RestClient, a seven-day
 * forecast for a city from the bundled list, the update check's message box and result, and
 * PositionManager reloading saved window positions after its singleton is reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using Newtonsoft.Json;
using ServiceStandIn;
using Xunit;

namespace DesktopiCalendar.Tests
{
    /// <summary>One stand-in service on a free port of 127.0.0.1 for the tests of this class.</summary>
    public class StandInFixture : IDisposable
    {
        public StandIn Service { get; }

        public StandInFixture()
        {
            // Binding to port 0 lets the system choose a free loopback port; the probe is stopped
            // at once so that the service can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Service = new StandIn(port);
            Service.Start();
        }

        public void Dispose() => Service.Dispose();
    }

    /// <summary>
    /// IClassFixture makes xUnit build one StandInFixture and pass it to every test of this class.
    /// </summary>
    public class ServiceTests : IClassFixture<StandInFixture>
    {
        readonly StandIn service;

        public ServiceTests(StandInFixture fixture)
        {
            TestEnvironment.Init();
            service = fixture.Service;
            // Set again for every test, since the sign-in test leaves ServiceUrl on an unreachable
            // port.
            Setting.Instance().ObjGeneralSetting.ServiceUrl = service.BaseUrl;
            Setting.Instance().ObjWeather.ServiceUrl = service.BaseUrl;
        }

        [Fact]
        public void SignInByScanningTheQRCode()
        {
            RestClient.Code code = RestClient.GetQRCodes();
            Assert.True(double.Parse(code.ExpireSeconds) > 0);

            Stream image = RestClient.GetQRCodesImage(code.Ticket);
            Assert.Equal(0, image.Position);
            using (var bmp = new System.Drawing.Bitmap(image))
                Assert.True(bmp.Width > 0);

            // Before the scan the open ID comes back empty rather than null, and an unknown open
            // ID gets no token.
            Assert.Equal("", RestClient.GetOpenID(code.SceneID).ID);
            Assert.Null(RestClient.GetAccessToken("not-scanned"));

            // Marks the ticket as scanned through the service's own endpoint; UploadString sends a
            // POST with an empty body.
            using (var wc = new WebClient())
                wc.UploadString(service.BaseUrl + "v1/qrcode/scan?ticket=" + code.Ticket, "");
            string openId = RestClient.GetOpenID(code.SceneID).ID;
            Assert.False(string.IsNullOrEmpty(openId));

            RestClient.AccessToken token = RestClient.GetAccessToken(openId);
            Assert.False(string.IsNullOrEmpty(token.UnionID));
            RestClient.MeInfo me = RestClient.GetMeInfo(token.Token);
            Assert.False(string.IsNullOrEmpty(me.Binding.WeChat.BasicInfo.Nickname));

            // The login loop retries on null, also while the service cannot be reached.
            Setting.Instance().ObjGeneralSetting.ServiceUrl = "http://127.0.0.1:1/";
            // Nothing listens on port 1, so the failed connection makes GetQRCodes return null
            // rather than throw.
            Assert.Null(RestClient.GetQRCodes());
        }

        [Fact]
        public void WeatherForACityOfTheList()
        {
            List<Location> cities;
            using (var sr = File.OpenText(Path.Combine(Setting.Instance().AppPath, "Resources/cn.cities.json")))
                cities = JsonSerializer.Create().Deserialize<List<Location>>(new JsonTextReader(sr));
            Location city = cities.Find(c => c.AddressComponent.District == "浦东新区");
            Setting.Instance().StoreLocation(city.AddressComponent.District, city.ID.ToString(), city.Country);
            Setting.Reload(); // the city as the next start reads it

            WeatherForecast.Forecast forecast = new WeatherForecast(Setting.Instance().ObjWeather).GetWeatherItems();
            Assert.Equal(7, forecast.Items.Count);
            for (int i = 0; i < 7; i++)
            {
                // The items are looked up by date, so today and each of the six days after it must
                // have an entry.
                WeatherForecast.WeatherItem item = forecast.Items[DateTime.Today.AddDays(i)];
                Assert.True(item.LowTemperature <= item.HighTemperature);
                Assert.True(new Uri(item.Image).IsAbsoluteUri);
            }
            Setting.Instance().ObjWeather.cityid = "999999";
            Assert.Null(new WeatherForecast(Setting.Instance().ObjWeather).GetWeatherItems());
        }

        // Runs the update check against the feed and returns the message boxes it showed and the result it raised.
        (List<string> shown, bool? result) CheckWith(string feedVersion)
        {
            service.FeedVersion = feedVersion;
            bool? result = null;
            var done = new ManualResetEventSlim();
            var check = new CheckUpdate(service.BaseUrl + "files/version.xml", false);
            // The event's sender carries the bool result; setting done lets the wait loop below
            // end before its deadline.
            check.OnResult += (sender, e) => { result = (bool)sender; done.Set(); };
            DateTime end = DateTime.Now.AddSeconds(3);
            // Waits up to three seconds, pumping the message loop every 50 ms with DoEvents so the
            // check's callbacks and boxes run; a result still null means OnResult was not raised
            // in that time.
            List<string> shown = Ui.CloseMessageBoxes(() => { check.Start(); while (!done.Wait(50) && DateTime.Now < end) System.Windows.Forms.Application.DoEvents(); });
            return (shown, result);
        }

        [Fact]
        public void CheckUpdateAsksOnANewerVersionOnly()
        {
            Version mine = typeof(CheckUpdate).Assembly.GetName().Version;
            var same = CheckWith(mine.ToString());
            Assert.Empty(same.shown);
            Assert.Null(same.result);
            // The box is closed without 是: the answer raised is "do not check again".
            var newer = CheckWith(new Version(mine.Major, mine.Minor, mine.Build + 1, 0).ToString());
            Assert.Equal(new[] { "检查更新" }, newer.shown);
            Assert.False(newer.result);
        }

        [Fact]
        public void PositionKeptAcrossAFreshLoad()
        {
            // The returned entry is the one the manager keeps: changing its coordinates changes
            // what Serialize writes, and a new name starts at X 0.
            PositionManager.WindowPos pos = PositionManager.Instance.GetWindow("TestWindow", new PositionManager.WindowPos());
            Assert.Equal(0, pos.Coordinate.X);
            pos.Coordinate.X = 120.5;
            pos.Coordinate.Y = 64;
            Assert.Null(PositionManager.Instance.GetWindow("OtherWindow", null));
            PositionManager.Serialize();

            // Clearing the private static instance through reflection makes the next Instance call
            // load the positions afresh from what Serialize wrote.
            typeof(PositionManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PositionManager.WindowPos loaded = PositionManager.Instance.GetWindow("TestWindow");
            Assert.Equal(120.5, loaded.Coordinate.X);
            Assert.Equal(64, loaded.Coordinate.Y);
            Assert.Null(PositionManager.Instance.GetWindow("OtherWindow"));
        }
    }
}
