/*
 * Stands in for the AppsFlyer plugin's callback receiver (AppsFlyerTrackerCallbacks), in the form the
 * game uses it: conversion data that arrives is kept in PlayerPrefs as afCampaign and afSource, for
 * the loading task that hands them to the shared logic.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public void didReceiveConversionData(string conversionData)
    {
        var data = JsonReader.Deserialize(conversionData) as Dictionary<string, object>;
        if (data == null)
        {
            return;
        }
        object value;
        if (data.TryGetValue("campaign", out value) && value != null)
        {
            PlayerPrefs.SetString("afCampaign", value.ToString());
        }
        if (data.TryGetValue("media_source", out value) && value != null)
        {
            PlayerPrefs.SetString("afSource", value.ToString());
        }
        PlayerPrefs.Save();
    }

    public void didReceiveConversionDataWithError(string error)
    {
        Debug.Log("AppsFlyer conversion data error: " + error);
    }
}
