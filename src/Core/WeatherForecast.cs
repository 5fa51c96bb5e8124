using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using DesktopiCalendar.Kernel;
using Newtonsoft.Json.Linq;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// The forecast (today and up to six more days) for the chosen city, from WeatherSetting.ServiceUrl:
    /// GET weather/forecast?id=ID&amp;country=CN&amp;days=7.
    /// </summary>
    public class WeatherForecast
    {
        public class WeatherItem
        {
            /// <summary>Absolute URI of the icon, or empty.</summary>
            public string Image { get; set; } = "";
            public int LowTemperature { get; set; }
            public int HighTemperature { get; set; }
        }

        public class Forecast
        {
            /// <summary>Keyed by the local date (midnight).</summary>
            public Dictionary<DateTime, WeatherItem> Items { get; } = new Dictionary<DateTime, WeatherItem>();
        }

        private readonly string serviceUrl, cityId, country;

        public WeatherForecast(WeatherSetting weather)
        {
            serviceUrl = weather.ServiceUrl;
            // These WeatherSetting fields are used under their own names.
            cityId = weather.cityid;
            country = weather.country;
        }

        /// <summary>Null when no city is chosen or the service cannot be read.</summary>
        public Forecast GetWeatherItems()
        {
            // No city gives null, not an empty forecast.
            if (string.IsNullOrEmpty(cityId))
                return null;
            try
            {
                string url = serviceUrl.TrimEnd('/') + "/weather/forecast?id=" + Uri.EscapeDataString(cityId) +
                    "&country=" + Uri.EscapeDataString(country ?? "") + "&days=7";
                string json;
                // A new client for each call, with a 30-second timeout. .Result blocks the caller
                // until the reply or the timeout.
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                    json = client.GetStringAsync(url).Result;

                Forecast forecast = new Forecast();
                // A missing "days" array, a bad date or a missing low/high throws. The catch below
                // then discards the whole forecast.
                foreach (JToken day in JObject.Parse(json)["days"])
                {
                    // Only the exact form yyyy-MM-dd is accepted.
                    DateTime date = DateTime.ParseExact((string)day["date"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // Seven days are kept. If today is the 10th, that is the 10th through the
                    // 16th.
                    if (date < DateTime.Today || date > DateTime.Today.AddDays(6))
                        continue;
                    // For a duplicate date, the later entry wins.
                    forecast.Items[date] = new WeatherItem
                    {
                        LowTemperature = (int)day["low"],
                        HighTemperature = (int)day["high"],
                        Image = (string)day["icon"] ?? "",
                    };
                }
                return forecast;
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Weather forecast: " + ex.Message);
                return null;
            }
        }
    }
}
