// Stand-in for Google's Calendar v3 client library and for the calendar service behind it. Each
// calendar is "<calendar id>.json" in the folder that the environment variable CALENDAR_STORE names,
// else calendars/ under the working folder, written as the service's event list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using Newtonsoft.Json;

namespace Google.Apis.Calendar.v3
{
    public class CalendarService
    {
        public CalendarService(BaseClientService.Initializer initializer) { Events = new EventsResource(initializer); }

        public EventsResource Events { get; }

        public static class Scope
        {
            public const string Calendar = "https://www.googleapis.com/auth/calendar";
        }
    }

    public class EventsResource
    {
        readonly BaseClientService.Initializer initializer;

        public EventsResource(BaseClientService.Initializer initializer) { this.initializer = initializer; }

        public ListRequest List(string calendarId) { return new ListRequest(initializer, calendarId); }

        public class ListRequest
        {
            readonly BaseClientService.Initializer initializer;
            readonly string calendarId;

            public ListRequest(BaseClientService.Initializer initializer, string calendarId)
            {
                this.initializer = initializer;
                this.calendarId = calendarId;
            }

            public enum OrderByEnum { StartTime, Updated }

            public DateTime? TimeMin { get; set; }
            public DateTime? TimeMax { get; set; }
            public bool? ShowDeleted { get; set; }
            /// <summary>
            /// Stored but never read here. The real service uses singleEvents to expand recurring
            /// events, and it only accepts ordering by start time when singleEvents is true.
            /// </summary>
            public bool? SingleEvents { get; set; }
            public int? MaxResults { get; set; }
            public OrderByEnum? OrderBy { get; set; }

            /// <summary>Lists the events that end after TimeMin and start before TimeMax; cancelled ones only with ShowDeleted.</summary>
            public Events Execute()
            {
                if (initializer.HttpClientInitializer == null)
                    throw new GoogleApiException("calendar", "Login Required") { HttpStatusCode = HttpStatusCode.Unauthorized };
                string file = Path.Combine(Environment.GetEnvironmentVariable("CALENDAR_STORE") ?? "calendars", calendarId + ".json");
                if (!File.Exists(file))
                    throw new GoogleApiException("calendar", "Not Found") { HttpStatusCode = HttpStatusCode.NotFound };
                Events events = JsonConvert.DeserializeObject<Events>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                IEnumerable<Event> items = (events.Items ?? new List<Event>()).Where(ev =>
                    (ShowDeleted == true || ev.Status != "cancelled") && (TimeMin == null || Time(ev.End) > TimeMin) && (TimeMax == null || Time(ev.Start) < TimeMax));
                // Ordering by Updated keeps file order here; the real service sorts by last
                // modification.
                if (OrderBy == OrderByEnum.StartTime)
                    items = items.OrderBy(ev => Time(ev.Start));
                // A single page of at most 250 events, with no page token, whereas the real
                // service pages its results.
                events.Items = items.Take(MaxResults ?? 250).ToList();
                return events;
            }

            static DateTime Time(EventDateTime time) { return time.DateTime ?? System.DateTime.Parse(time.Date); }
        }
    }
}

namespace Google.Apis.Calendar.v3.Data
{
    public class Events
    {
        public IList<Event> Items { get; set; }
    }

    public class Event
    {
        public string Summary { get; set; }
        public string Description { get; set; }
        public string ColorId { get; set; }
        public string Status { get; set; }
        public EventDateTime Start { get; set; }
        public EventDateTime End { get; set; }
    }

    public class EventDateTime
    {
        /// <summary>An all-day event's date, "yyyy-MM-dd".</summary>
        public string Date { get; set; }
        public DateTime? DateTime { get; set; }
    }
}
