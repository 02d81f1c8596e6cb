/*
 * Same envelope encoding and direct Send coroutine as ConvertHelper, but posting to the user2
 * data-exchange path, plus helpers that convert between objects and raw protobuf bytes without
 * Base64. Send is run by the caller with StartCoroutine and ends in one of two ways: the decoded
 * body goes to the action, or a message goes through ErrorCallBack to both the static hook and the
 * per-call delegate. After a successful reply it applies the header's tick sync and boss notice,
 * sets every news flag from the notice list (clearing them as well as setting them), and updates
 * the open state of each limit config. ExchangeHelper in ExchangeBase uses this class's serialize
 * and deserialize helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using HTTP;
using System.Linq;

public class ConvertHelper1
{
    /// <summary>
    /// Hook shared by every call; it receives each error message before the per-call delegate.
    /// </summary>
    public static Action<string> errorCallBack;

    public ConvertHelper1()
    {
    }

    /// <summary>
    /// Body and envelope are each Base64-encoded, so the posted text is Base64 of protobuf bytes
    /// that contain a Base64 string.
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
    /// Same as SerializeToBase64 but returns the raw protobuf bytes.
    /// </summary>
    public static byte[] SerializeToBytes(object obj)
    {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<object>(ms, obj);
            bytes = ms.ToArray();
        }
        return bytes;
    }

    public static T DeserializeFromBase64String<T>(string base64Str)
    {
        // Double quotes are removed first, so a quoted reply still decodes; invalid Base64 throws
        // FormatException.
        byte[] bytes = Convert.FromBase64String(base64Str.Replace("\"", string.Empty));
        T obj;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            obj = Serializer.Deserialize<T>(ms);
        }
        return obj;
    }

    /// <summary>
    /// Takes raw protobuf bytes, not Base64 text. The two log lines bracket the deserialize, so if
    /// it throws, the end line is never written.
    /// </summary>
    public static T DeserializeFromBytes<T>(byte[] base64Str)
    {
        byte[] bytes = base64Str;
        T obj;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            Log.Fenmetro("Start DeserializeFromBytes:"+typeof(T).ToString());
            obj = Serializer.Deserialize<T>(ms);
            Log.Fenmetro("End DeserializeFromBytes:" + typeof(T).ToString());
        }
        return obj;
    }

    private static void ErrorCallBack(string text, Action<string> error)
    {
        if (errorCallBack != null)
            errorCallBack(text);
        if (error != null)
            error(text);
    }

    public static IEnumerator Send<T, TU>(ExchangeMethod method, T sendData, Action<TU> action, Action<string> error)
    {
        Request request = RequestHelper.NewRequest(HTTP.RequestType.POST, Global.ServerSource, "api/user2/DataExchange/");
        request.Text = SerializeToDataBase64(method, sendData);
        request.AddHeader("Content-Type", "text/plain");
        Debug.Log("request method: " + method.ToString() + "  login url: " + request.uri);
        // When offline, the request is built but never sent, and only the error callbacks run.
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
                // An Error envelope's body is the message, passed on without a prefix.
                if (resultExchangeData.header.method == ExchangeMethod.Error)
                {
                    ErrorCallBack(resultExchangeData.body, error);
                }
                else
                {
                    // The action runs before the header data is applied, so it still sees the
                    // earlier tick values.
                    TU resultConfig = DeserializeFromBase64String<TU>(resultExchangeData.body);
                    if (action != null)
                        action(resultConfig);
                    // Zero means no server time was sent; otherwise the server and local UTC ticks
                    // are stored together.
                    if (resultExchangeData.header.severTicks != 0)
                    {
                        UIDataManager.Instance.serverTicks = resultExchangeData.header.severTicks;
                        UIDataManager.Instance.localTicks = DateTime.UtcNow.Ticks;
                    }
                    if (!string.IsNullOrEmpty(resultExchangeData.header.enemyid) && DataSource.GameManager != null)
                    {
                        DataSource.GameManager.BossAppearMs(resultExchangeData.header.enemyid);
                    }
                    if (resultExchangeData.header.noticeTypeList != null)
                    {
                        for (int i = 0; i < resultExchangeData.header.noticeTypeList.Count; i++)
                        {
                            // Unlike ConvertHelper.Send, every entry acts: nonzero sets the flag
                            // and zero clears it. For example, the list [0, 1] clears the flag for
                            // the kind with value 0 and sets the one for value 1. Indices with no
                            // matching case are ignored.
                            bool isHasNewsFlag = resultExchangeData.header.noticeTypeList[i] == 0 ? false : true;
                            NoticeTypeEnum noticeTypeEnum = (NoticeTypeEnum)i;
                            switch (noticeTypeEnum)
                            {
                                case NoticeTypeEnum.Mail:
                                    MainSceneManager.SetHasNews(2, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.Friend:

                                    MainSceneManager.SetHasNews(14, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.Task:
                                    MainSceneManager.SetHasNews(12, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.Active:
                                    MainSceneManager.SetHasNews(13, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.CheckOut:
                                    MainSceneManager.SetHasNews(17, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.Revenge:
                                    MainSceneManager.SetHasNews(3, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.Enemy:
                                    MainSceneManager.SetHasNews(18, isHasNewsFlag);

                                    break;
                                case NoticeTypeEnum.HasEnemy:
                                    MainSceneManager.SetHasNews(19, isHasNewsFlag);

                                    break;
                            }
                        }
                    }
                    if (resultExchangeData.header.LimitDic != null)
                    {
                        // The dictionary values are copied to a list first, and each config's
                        // limit id and open state go to SetNewGuide. Each id is also logged at
                        // error level.
                        foreach (LimitConfig item in resultExchangeData.header.LimitDic.Values.ToList<LimitConfig>() )
                        {
                            Debug.LogError("设置系统开放11"+item._id);
                            
                            MainSceneManager.SetNewGuide(item.GetLimitId(), item.IsOpen);
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Server Error T_T !!!");
            ExchangeData resultExchangeData = null;
            try
            {
                // Any decode failure is swallowed and leaves the envelope null, so the reply falls
                // back to the status message.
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
                ErrorCallBack("[Exchange Error]:" + response.status, error);
            }
        }
    }

    /// <summary>
    /// Hands the request to ExchangeBase's queue with the user2 path; ExchangeBase.carrier must
    /// already be set.
    /// </summary>
    public static void ExchangeData<T, TU>(MonoBehaviour carrier, ExchangeMethod method, T sendData, Action<TU> action, Action<string> error = null)
    {
        ExchangeBase.ExchangeData<T, TU>(method, "api/user2/DataExchange/", sendData, action, error);
    }
}
