/*
 * Checks how CalendarManager reads a stored calendar and shows it. Each test writes hand-built
 * JSON events into the per-test folder, starts the scene, and then inspects either the filtered
 * event list or the UI built inside the scroll view. Dates are offsets from today, so the expected
 * values move with the clock. The sign-in test swaps the thread's SynchronizationContext to catch
 * the error handed off by a click.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Google;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CalendarTests : SceneTest
{
    static string Day(int days) { return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"); }

    static string Event(string summary, int day, string colorId, string status = "confirmed")
    {
        // Builds an all-day event that ends the day after it starts, with the description set to
        // the summary plus " notes"; values go into the JSON as they are, so they must not contain
        // quotes.
        return "{\"summary\":\"" + summary + "\",\"description\":\"" + summary + " notes\",\"colorId\":\"" + colorId + "\",\"status\":\"" + status
            + "\",\"start\":{\"date\":\"" + Day(day) + "\"},\"end\":{\"date\":\"" + Day(day + 1) + "\"}}";
    }

    static string TimedEvent(string summary, int day, string colorId)
    {
        // Uses dateTime instead of date and leaves out description and status, which gives a
        // one-hour event on that day.
        return "{\"summary\":\"" + summary + "\",\"colorId\":\"" + colorId + "\",\"start\":{\"dateTime\":\"" + Day(day) + "T10:00:00\"},\"end\":{\"dateTime\":\"" + Day(day) + "T11:00:00\"}}";
    }

    /// <summary>Holds what is posted to the engine's main thread until the test runs it.</summary>
    class MainThread : SynchronizationContext
    {
        public readonly BlockingCollection<Action> posts = new BlockingCollection<Action>();

        /// <summary>
        /// Queues the callback instead of running it, so the test decides when and on which thread
        /// the posted work runs.
        /// </summary>
        public override void Post(SendOrPostCallback callback, object state) { posts.Add(() => callback(state)); }
    }

    void Store(params string[] events)
    {
        // Writes every given event into one items array in the per-test folder, and each call
        // replaces the whole file.
        File.WriteAllText(Path.Combine(folder, "YOUR_CALENDAR_ID@group.calendar.google.com.json"), "{\"items\":[" + string.Join(",", events) + "]}");
    }

    [Fact]
    public async Task ListsTheComingEventsUnderDateHeadingsInTheirColours()
    {
        // Info and Lesson share colour id 5, so they expect the same colour, while Trip's empty id
        // expects colorSpecific; day 29 is still listed.
        Store(Event("Homework", 1, "10"), Event("Test", 1, "11"), Event("Reminder", 2, "7"), Event("Info", 2, "5"), TimedEvent("Lesson", 2, "5"), Event("Video", 29, "3"), Event("Trip", 29, ""));
        scene.Start();
        await scene.calendarManager.LoadCalendar();

        CalendarManager calendar = scene.calendarManager;
        RectTransform content = calendar.scrollRect.content;
        Assert.Equal(new[] { content }, calendar.scrollRect.transform.Cast<Transform>());
        Assert.Equal(new[] { Day(1), Day(2), Day(29) }, content.GetComponentsInChildren<TextMeshProUGUI>().Where(text => text.gameObject.name == "Date(Clone)").Select(text => text.text));
        Button[] events = content.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "Homework", "Test", "Reminder", "Info", "Lesson", "Video", "Trip" }, events.Select(ev => ev.GetComponentsInChildren<TextMeshProUGUI>()[0].text));
        Assert.Equal("Test notes", events[1].GetComponentsInChildren<TextMeshProUGUI>()[1].text);
        Assert.Equal(new[] { calendar.colorHausaufgabe, calendar.colorTest, calendar.colorErinnerung, calendar.colorInformation, calendar.colorInformation, calendar.colorVideokonferenz, calendar.colorSpecific }, events.Select(ev => ev.image.color));
    }

    [Fact]
    public void LeavesOutCancelledPastAndLaterEvents()
    {
        // Expects the cancelled, past and day-30 events to be dropped while the day-3 event stays.
        Store(Event("Cancelled", 1, "10", "cancelled"), Event("Yesterday", -1, "10"), Event("Later", 30, "10"), Event("Coming", 3, "10"));
        scene.Start();
        Assert.Equal(new[] { "Coming" }, CalendarManager.GetEvents().Items.Select(ev => ev.Summary));
    }

    [Fact]
    public async Task RefusesTheCalendarBeforeSignIn()
    {
        // Clears the private static credential so the load runs as if nobody has signed in.
        typeof(CalendarManager).GetField("credential", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Store(Event("Coming", 3, "10"));
        GoogleApiException error = await Assert.ThrowsAsync<GoogleApiException>(() => scene.calendarManager.LoadCalendar());
        Assert.Equal(HttpStatusCode.Unauthorized, error.HttpStatusCode);

        // A click on the calendar hands the refusal to the engine's main thread, where Unity logs it.
        MainThread engine = new MainThread();
        SynchronizationContext.SetSynchronizationContext(engine);
        scene.calendarManager.OpenCalendar();
        SynchronizationContext.SetSynchronizationContext(null);
        Exception reported = null;
        // Runs the queued posts one at a time, waiting up to five seconds for each, until one of
        // them throws or the queue stays empty.
        while (reported == null && engine.posts.TryTake(out Action post, 5000))
            reported = Record.Exception(post);
        Assert.IsType<GoogleApiException>(reported);
    }
}
