/*
 * Wraps a request object in a protobuf envelope carrying the exchange method and the current role
 * id, Base64-encodes it and posts it as plain text to the user data-exchange path. Send is a
 * coroutine that the caller must run with StartCoroutine: it waits frame by frame for the HTTP
 * request, then either passes the decoded reply body to the action or sends a message through
 * ErrorCallBack. On a successful reply it also applies side data from the reply header: server
 * tick sync, a boss notice and news flags. ExchangeData does not use Send; it hands the same path
 * to ExchangeBase's request queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using HTTP;

public class ConvertHelper
{
    /// <summary>
    /// Hook shared by every call; ErrorCallBack gives it each error message before the per-call
    /// error delegate.
    /// </summary>
    public static Action<string> errorCallBack;

    public ConvertHelper()
    {
    }

    /// <summary>
    /// Encodes in two layers: obj becomes a Base64 body string inside the envelope, and the
    /// serialized envelope is Base64-encoded again. The request text is therefore Base64 of
    /// protobuf bytes that themselves hold a Base64 string. The role id is an empty string while no
    /// role is set.
    /// </summary>
    public static string SerializeToDataBase64(ExchangeMethod method, object obj)
    {
        ExchangeData exchangeData = new ExchangeData()
        {
            header = new DataHeader()
            {
                method = method,
                roleId = Global.CurrentRole == null ? string.Empty : Global.CurrentRole._id,
            },
            body = SerializeToBase64(obj)
        };
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<ExchangeData>(ms, exchangeData);
            bytes = ms.ToArray();
        }
        var result = Convert.ToBase64String(bytes);
        return result;
    }

    public static string SerializeToBase64(object obj)
    {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<object>(ms, obj);
            bytes = ms.ToArray();
        }
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Every double quote is stripped before decoding, so a reply sent as a quoted string such as
    /// "\"AAE=\"" decodes as AAE=. A null argument throws on Replace, and text that is not valid
    /// Base64 throws FormatException.
    /// </summary>
    public static T DeserializeFromBase64String<T>(string base64Str)
    {
        byte[] bytes = Convert.FromBase64String(base64Str.Replace("\"", string.Empty));
        T obj;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            obj = Serializer.Deserialize<T>(ms);
        }
        return obj;
    }

    /// <summary>
    /// The static hook runs first, then the per-call delegate; either one may be null.
    /// </summary>
    private static void ErrorCallBack(string text, Action<string> error)
    {
        if (errorCallBack != null)
            errorCallBack(text);
        if (error != null)
            error(text);
    }

    /// <summary>
    /// As an iterator, none of this body runs until the coroutine is first advanced.
    /// </summary>
    public static IEnumerator Send<T, TU>(ExchangeMethod method, T sendData, Action<TU> action, Action<string> error)
    {
        Request request = RequestHelper.NewRequest(HTTP.RequestType.POST, Global.ServerSource, "api/user/DataExchange/");
        request.Text = SerializeToDataBase64(method, sendData);
        request.AddHeader("Content-Type", "text/plain");
        Debug.Log("request method: " + method.ToString() + "  login url: " + request.uri);
        // The offline check comes after the request is built but before it is sent, so in that
        // case nothing goes out and only the error path runs.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ErrorCallBack("无网络可用", error);
            yield break;
        }
        request.Send();
        // Yields once per frame until the request finishes.
        while (!request.isDone)
        {
            yield return null;
        }
        Response response = request.response;
        // A missing response is treated as a connection failure and gets a fixed message.
        if (response == null)
        {
            ErrorCallBack("网络连接错误，请确保您在稳定的网络。", error);
        }
        else if (response.status == 200)
        {
            Debug.Log("response method: " + method.ToString());
            // A reply with no body fails like an error reply.
            if (string.IsNullOrEmpty(response.Text))
            {
                ErrorCallBack("[Exchange Error]:" + response.status, error);
            }
            else
            {
                ExchangeData resultExchangeData = DeserializeFromBase64String<ExchangeData>(response.Text);
                // An Error envelope carries its message as the body, which is passed on without
                // the "[Exchange Error]:" prefix used elsewhere.
                if (resultExchangeData.header.method == ExchangeMethod.Error)
                {
                    ErrorCallBack(resultExchangeData.body, error);
                }
                else
                {
                    // The body is decoded as TU and handed to the action before any header data is
                    // applied, so the action still sees the earlier tick values.
                    TU resultConfig = DeserializeFromBase64String<TU>(resultExchangeData.body);
                    if (action != null)
                        action(resultConfig);
                    // Zero means the header carries no server time. Otherwise the server ticks and
                    // the local UTC ticks are stored as a pair captured at the same moment.
                    if (resultExchangeData.header.severTicks != 0)
                    {
                        UIDataManager.Instance.serverTicks = resultExchangeData.header.severTicks;
                        UIDataManager.Instance.localTicks = DateTime.UtcNow.Ticks;
                    }
                    // The boss notice fires only when an enemy id is present and a game manager
                    // exists.
                    if (!string.IsNullOrEmpty(resultExchangeData.header.enemyid) &&DataSource.GameManager != null)
                    {
                        DataSource.GameManager.BossAppearMs(resultExchangeData.header.enemyid);
                    }
                    if (resultExchangeData.header.noticeTypeList != null)
                    {
                        // The position in the list is the notice kind: index i is cast to
                        // NoticeTypeEnum. Only nonzero entries act, and they only set a flag to
                        // true; zero entries never clear a flag here. An index that matches no
                        // case is ignored.
                        for (int i = 0; i < resultExchangeData.header.noticeTypeList.Count; i++)
                        {

                            if (resultExchangeData.header.noticeTypeList[i] != 0)
                            {
                                NoticeTypeEnum noticeTypeEnum = (NoticeTypeEnum)i;
                                switch (noticeTypeEnum)
                                {
                                    case NoticeTypeEnum.Mail:
                                        Debug.Log("--------------------------------garnevik-set-邮件notice-------------------------------");
                                        MainSceneManager.SetHasNews(2, true);

                                        break;
                                    case NoticeTypeEnum.Friend:
                                        Debug.Log("--------------------------------garnevik-set-好友notice-------------------------------");

                                        MainSceneManager.SetHasNews(14, true);

                                        break;
                                    case NoticeTypeEnum.Task:
                                        Debug.Log("--------------------------------garnevik-set-任务notice-------------------------------");
                                        MainSceneManager.SetHasNews(12, true);

                                        break;
                                    case NoticeTypeEnum.Active:
                                        Debug.Log("--------------------------------garnevik-set-活动notice-------------------------------");
                                        MainSceneManager.SetHasNews(13, true);

                                        break;
                                    case NoticeTypeEnum.CheckOut:
                                        Debug.Log("--------------------------------garnevik-set-签到notice-------------------------------");
                                        MainSceneManager.SetHasNews(17, true);

                                        break;
                                    case NoticeTypeEnum.Revenge:
                                        Debug.Log("--------------------------------garnevik-set-复仇notice-------------------------------");
                                        MainSceneManager.SetHasNews(3, true);

                                        break;
                                    case NoticeTypeEnum.Enemy:
                                        Debug.Log("--------------------------------garnevik-set-强敌notice-------------------------------");
                                        MainSceneManager.SetHasNews(18, true);

                                        break;
                                    case NoticeTypeEnum.HasEnemy:
                                        Debug.Log("--------------------------------garnevik-set-强敌存在-------------------------------");
                                        MainSceneManager.SetHasNews(19, true);

                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Server Error T_T !!!");
            // On a non-200 status the body is decoded as an envelope when possible. Any other reply
            // still reaches the error callback with the status.
            ExchangeData resultExchangeData = null;
            try
            {
                resultExchangeData = DeserializeFromBase64String<ExchangeData>(response.Text);
            }
            catch (Exception)
            {
            }
            if (resultExchangeData != null && resultExchangeData.header != null && resultExchangeData.header.method == ExchangeMethod.Error)
            {
                ErrorCallBack("[Exchange Error]:" + resultExchangeData.body, error);
            }
            else
            {
                // For example, a 500 reply whose body cannot be decoded reports "[Exchange
                // Error]:500".
                ErrorCallBack("[Exchange Error]:" + response.status, error);
            }
        }
    }

    /// <summary>
    /// Forwards to ExchangeBase's queue with this class's path; the carrier argument is not passed
    /// on, so ExchangeBase.carrier must already be set.
    /// </summary>
    public static void ExchangeData<T, TU>(MonoBehaviour carrier, ExchangeMethod method, T sendData, Action<TU> action, Action<string> error = null)
    {
        ExchangeBase.ExchangeData<T, TU>(method, "api/user/DataExchange/", sendData, action, error);
    }
}
