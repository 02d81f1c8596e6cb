using UnityEngine;
using System;

public class RequestHelper {
    public static HTTP.Request NewRequest(RequestType rt, string host,string path)
    {
        // Every type other than GET is sent as POST.
        String method = rt == RequestType.GET ? "GET" : "POST";
        string url = string.Format("{0}/"+path, host);
        return new HTTP.Request(method, url);
    }

    public static HTTP.Request NewPostRequest(string host,string path, byte[] data)
    {
        string url = string.Format("{0}/" + path, host);
        return new HTTP.Request("POST", url, data); ;
    }
}
