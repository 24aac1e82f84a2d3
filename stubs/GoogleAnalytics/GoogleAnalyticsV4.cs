// Stand-in for the Google Analytics v4 plug-in: no network, each hit is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each LogScreen, LogEvent or LogTiming call becomes one text line in hits, also written to the
/// Unity console; Dispose only sets a flag, and campaign values set on the builder appear in no
/// hit.
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
    public readonly List<string> hits = new List<string>();
    public bool disposed;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Hit(string hit) { hits.Add(hit); Debug.Log("GA " + hit); }
    public void LogScreen(string title) { Hit("screen " + title); }
    public void LogEvent(string category, string action, string label, long value) { Hit("event " + category + "/" + action + "/" + label + "=" + value); }
    public void LogTiming(TimingHitBuilder b) { Hit("timing " + b.category + "/" + b.name + "/" + b.label + "=" + b.interval); }
    public void Dispose() { disposed = true; }
}

public class TimingHitBuilder
{
    internal string category, name, label;
    internal long interval;
    string campaignName, campaignSource, campaignMedium, campaignKeyword, campaignContent, campaignID;

    public TimingHitBuilder SetTimingCategory(string v) { category = v; return this; }
    public TimingHitBuilder SetTimingInterval(long v) { interval = v; return this; }
    public TimingHitBuilder SetTimingName(string v) { name = v; return this; }
    public TimingHitBuilder SetTimingLabel(string v) { label = v; return this; }
    public TimingHitBuilder SetCampaignName(string v) { campaignName = v; return this; }
    public TimingHitBuilder SetCampaignSource(string v) { campaignSource = v; return this; }
    public TimingHitBuilder SetCampaignMedium(string v) { campaignMedium = v; return this; }
    public TimingHitBuilder SetCampaignKeyword(string v) { campaignKeyword = v; return this; }
    public TimingHitBuilder SetCampaignContent(string v) { campaignContent = v; return this; }
    public TimingHitBuilder SetCampaignID(string v) { campaignID = v; return this; }
    public string GetCampaignName() { return campaignName; }
    public string GetCampaignSource() { return campaignSource; }
    public string GetCampaignMedium() { return campaignMedium; }
    public string GetCampaignKeyword() { return campaignKeyword; }
    public string GetCampaignContent() { return campaignContent; }
    public string GetCampaignID() { return campaignID; }
}
