/*
 * Serializable shape of banner JSON: a Datas list whose entries hold banner URL, event URL and
 * open and close dates as strings, each defaulting to empty.
 */
using System.Collections.Generic;
using System;
[Serializable]
public class EventBannerJson 
{
    [Serializable]
    public class Data
    {
        public string BannerURL = string.Empty;
        public string EventURL = string.Empty;
        public string OpenDate = string.Empty;
        public string CloseDate = string.Empty;
    }

    public List<Data> Datas;
}
