/*
 * Signs in to the Google Calendar API with a stored OAuth credential and shows the next 30 days of
 * events as a scrollable list grouped by date. Start authorizes and keeps the credential in a
 * static field. GetEvents builds a service from that credential for each request, so authorization
 * has to finish before any load. LoadCalendar replaces the list container, adds a date heading and
 * a row whenever the date changes, colors each event button by its color id, and then forces a
 * layout rebuild at the end of the frame.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Diagnostics;

public class CalendarManager : MonoBehaviour
{
    /// <summary>
    /// The credential is shared by all instances and set only by ConnectToCalendar; GetEvents
    /// depends on it being set.
    /// </summary>
    private static UserCredential credential;
    private static string[] Scopes = { CalendarService.Scope.Calendar };
    private static string ApplicationName = "Google Calendar API .NET Quickstart";

    public VerticalLayoutGroup verticalLayoutGroup;
    public HorizontalLayoutGroup horizontalLayout;
    public Button eventElement;
    public TextMeshProUGUI txt_Date;
    public ScrollRect scrollRect;
    public Color colorHausaufgabe;
    public Color colorTest;
    public Color colorErinnerung;
    public Color colorInformation;
    public Color colorVideokonferenz;
    public Color colorSpecific;

    string latestDate;
    int counter;

    private void Start()
    {
        ConnectToCalendar();
    }
    
    public static void ConnectToCalendar()
    {
        // Google Calendar laden und einloggen
        using (var stream = new FileStream("credentials.json", FileMode.Open, FileAccess.Read))
        {
            string credPath = "token.json";
            // Reads the client secrets from credentials.json in the working directory and blocks
            // until authorization completes. The token is cached under token.json, so later starts
            // can reuse it instead of prompting again.
            credential = GoogleWebAuthorizationBroker.AuthorizeAsync(GoogleClientSecrets.Load(stream).Secrets, Scopes, "user", CancellationToken.None, new FileDataStore(credPath, true)).Result;
        }

        // Create Google Calendar API service.
        var service = new CalendarService(new BaseClientService.Initializer()
        {
            HttpClientInitializer = credential,
            ApplicationName = ApplicationName,
        });
    }
    public static Events GetEvents()
    {
        var service = new CalendarService(new BaseClientService.Initializer()
        {
            HttpClientInitializer = credential,
            ApplicationName = ApplicationName,
        });
        EventsResource.ListRequest request = service.Events.List("YOUR_CALENDAR_ID@group.calendar.google.com");
        // The window runs from the current moment up to the start of the day 30 days ahead.
        request.TimeMin = DateTime.Now;
        request.TimeMax = DateTime.Today.AddDays(30);
        request.ShowDeleted = false;
        // SingleEvents expands recurring events into separate instances, which the API requires
        // for ordering by start time, and at most 100 events come back.
        request.SingleEvents = true;
        request.MaxResults = 100;
        request.OrderBy = EventsResource.ListRequest.OrderByEnum.StartTime;

        // List Events.
        return request.Execute();
    }
    public void OpenInWeb()
    {
        Process.Start("https://calendar.google.com/calendar/u/0/r");
    }

    public async void OpenCalendar()
    {
        await LoadCalendar();
    }
    public async Task LoadCalendar()
    {
        // Task.Delay(1) returns control to the caller before any UI work. Under Unity's
        // synchronization context, the rest continues on the main thread.
        await Task.Delay(1);
        // Destroys the first list container found under the scroll view and instantiates a fresh
        // one from the template, so previous events do not carry over. Destroy takes effect at the
        // end of the frame.
        Destroy(scrollRect.GetComponentInChildren<VerticalLayoutGroup>().gameObject);
        VerticalLayoutGroup verticalLayout = Instantiate(verticalLayoutGroup, scrollRect.transform);
        scrollRect.content = verticalLayout.GetComponent<RectTransform>();

        Events events = GetEvents();
        HorizontalLayoutGroup horLay = Instantiate(horizontalLayout, verticalLayout.transform);

        counter = 0;
        foreach (Google.Apis.Calendar.v3.Data.Event ev in events.Items)
        {
            // Start.Date is only set for all-day events; timed events give the day of their
            // Start.DateTime in the same form.
            string date = ev.Start.Date ?? ev.Start.DateTime?.ToString("yyyy-MM-dd");
            // The first event opens a heading and a row. After that, a new heading and row start
            // only when the date differs from the previous event's, and because events arrive
            // sorted by start time, each date gets one group.
            if(counter == 0)
            {
                TextMeshProUGUI txtDate = Instantiate(txt_Date, verticalLayout.transform);
                txtDate.text = date;
                horLay = Instantiate(horizontalLayout, verticalLayout.transform);
                latestDate = date;
            }
            if(date != latestDate)
            {
                TextMeshProUGUI txtDate = Instantiate(txt_Date, verticalLayout.transform);
                txtDate.text = date;
                horLay = Instantiate(horizontalLayout, verticalLayout.transform);
            }
            latestDate = date;
            Button evElement = Instantiate(eventElement, horLay.transform);
            // The ColorId values select one of the inspector colors. Events without a listed id,
            // including those with no color set, use colorSpecific.
            if(ev.ColorId == "10")
            {
                evElement.image.color = colorHausaufgabe;
            }
            else if(ev.ColorId == "11")
            {
                evElement.image.color = colorTest;
            }
            else if (ev.ColorId == "7")
            {
                evElement.image.color = colorErinnerung;
            }
            else if (ev.ColorId == "5")
            {
                evElement.image.color = colorInformation;
            }
            else if (ev.ColorId == "3")
            {
                evElement.image.color = colorVideokonferenz;
            }
            else
            {
                evElement.image.color = colorSpecific;
            }
            TextMeshProUGUI[] texts = evElement.GetComponentsInChildren<TextMeshProUGUI>();
            // Child texts are matched by GameObject name, so the template's labels must have
            // Summary or Description in their names.
            foreach (TextMeshProUGUI text in texts)
            {
                if (text.gameObject.name.Contains("Summary"))
                {
                    text.text = ev.Summary;
                }
                if (text.gameObject.name.Contains("Description"))
                {
                    text.text = ev.Description;
                }
            }
            counter++;
        }
        // The layout rebuild is deferred to the end of the frame, when the new children exist.
        StartCoroutine(Refresh(verticalLayout));
    }
    IEnumerator Refresh(VerticalLayoutGroup lay)
    {
        // Turning the group off and on around a forced rebuild makes the list recalculate the
        // sizes of the freshly instantiated children.
        lay.enabled = false;
        yield return new WaitForEndOfFrame();
        LayoutRebuilder.ForceRebuildLayoutImmediate(lay.GetComponent<RectTransform>());
        lay.enabled = true;
    }
}
