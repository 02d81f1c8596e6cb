/*
 * Runs data exchanges one at a time through a shared queue. ExchangeData enqueues an
 * ExchangeHelper and calls CheckExchange, which dequeues the next exchange and starts its Send
 * coroutine on the static carrier, unless the current exchange is still in the Wait state. Each
 * Send records a result state and error text, then calls CheckExchange itself. That call handles
 * the finished exchange: a connection error is re-enqueued at the back until the attempt limit is
 * reached, an error fires the callbacks, and Done just moves on to the next request. carrier must
 * be assigned before the first exchange starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using ProtoBuf;
using HTTP;

public abstract class ExchangeBase
{
    /// <summary>
    /// Hosts every exchange coroutine; StartCoroutine is called on it whenever the queue advances.
    /// </summary>
    public static MonoBehaviour carrier;
    public static Action<string> errorCallBack;

    /// <summary>
    /// Pending exchanges in first-in, first-out order, shared by every instance.
    /// </summary>
    protected static Queue<ExchangeBase> exchangeQueue = new Queue<ExchangeBase>();

    public Action<string> error;
    /// <summary>
    /// Set by Send before it calls CheckExchange, which reads it to decide between retry, error
    /// callback or moving on.
    /// </summary>
    public ExchangeResult state;
    /// <summary>
    /// Counts attempts and is incremented at the start of each Send. With the limit of 3, NeedAgain
    /// is true after the first and second attempts and false after the third, so three attempts are
    /// made in total.
    /// </summary>
    protected int tryTimes = 0;
    protected int maxTryTimes = 3;
    protected string path;
    /// <summary>
    /// Message given to both error callbacks once the exchange gives up.
    /// </summary>
    protected string errorText;

    public bool NeedAgain()
    {
        return tryTimes < maxTryTimes;
    }

    public void ErrorCallBack()
    {
        if (errorCallBack != null)
            errorCallBack(errorText);
        if (error != null)
            error(errorText);
    }

    public abstract IEnumerator Send();

    /// <summary>
    /// The exchange started most recently, or null when the queue is idle.
    /// </summary>
    private static ExchangeBase currExchange = null;

    public static void CheckExchange()
    {
        if (currExchange != null)
        {
            switch (currExchange.state)
            {
                // An exchange still waiting blocks the queue; CheckExchange returns without
                // starting anything.
                case ExchangeResult.Wait:
                    return;
                case ExchangeResult.ConnectError:
                    if (currExchange.NeedAgain())
                    {
                        // The state is reset to Wait before re-enqueueing, and the retry goes
                        // behind any requests already queued.
                        currExchange.state = ExchangeResult.Wait;
                        exchangeQueue.Enqueue(currExchange);
                    }
                    else
                    {
                        currExchange.ErrorCallBack();
                    }
                    break;
                case ExchangeResult.Error:
                    currExchange.ErrorCallBack();
                    break;
            }
        }
        // After the finished exchange is handled, the next one is started; Done has no case and
        // goes straight here.
        if (exchangeQueue.Count > 0)
        {
            currExchange = exchangeQueue.Dequeue();
            // Unity runs a new coroutine up to its first yield during this call, so an offline
            // Send re-enters CheckExchange before this call returns.
            carrier.StartCoroutine(currExchange.Send());
        }
        else
        {
            // Clearing this marks the queue idle, so the next ExchangeData starts its request at
            // once.
            currExchange = null;
        }
    }

    /// <summary>
    /// Same encoding as ConvertHelper's; ExchangeHelper.Send uses ConvertHelper1's copies, not
    /// these.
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

    public static T DeserializeFromBase64String<T>(string base64Str)
    {
        // Double quotes are removed before decoding; invalid Base64 throws FormatException.
        byte[] bytes = Convert.FromBase64String(base64Str.Replace("\"", string.Empty));
        T obj;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            obj = Serializer.Deserialize<T>(ms);
        }
        return obj;
    }

    /// <summary>
    /// Enqueues first and then checks, so a new request starts at once only when no exchange is
    /// holding the queue.
    /// </summary>
    public static void ExchangeData<T, TU>(ExchangeMethod method, string path, T sendData, Action<TU> action, Action<string> error = null)
    {
        exchangeQueue.Enqueue(new ExchangeHelper<T, TU>(method, path, sendData, action, error));
        CheckExchange();
    }
}

/// <summary>
/// A single queued request holding its method, payload and callbacks; Send performs one attempt and
/// reports its result through state.
/// </summary>
public class ExchangeHelper<T, TU> : ExchangeBase
{
    ExchangeMethod method;
    T sendData;
    Action<TU> action;

    /// <summary>
    /// state is not set here, so it starts at the enum's default value.
    /// </summary>
    public ExchangeHelper(ExchangeMethod method, string path, T sendData, Action<TU> action, Action<string> error)
    {
        this.method = method;
        this.path = path;
        this.sendData = sendData;
        this.action = action;
        this.error = error;
    }

    public override IEnumerator Send()
    {
        // Counted before anything else, so an attempt that fails the offline check still uses up
        // one try.
        tryTimes++;
        Request request = RequestHelper.NewRequest(HTTP.RequestType.POST, Global.ServerSource, path);
        request.Text = ConvertHelper1.SerializeToDataBase64(method, sendData);
        request.AddHeader("Content-Type", "text/plain");
        Log.Fenmetro(string.Format("[{0}]request method: {1}  login url: {2}", Time.time, method, request.uri));
        // When offline, nothing is sent; CheckExchange is called directly and the coroutine ends.
        // Because the retry starts within that call, the three offline attempts run nested in one
        // call stack and end with the error callbacks.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            state = ExchangeResult.ConnectError;
            errorText = "无网络可用";
            ExchangeBase.CheckExchange();
            yield break;
        }
        request.Send();
        while (!request.isDone)
        {
            yield return null;
        }
        Response response = request.response;
        // A missing response counts as a connection error and is retried like the offline case.
        if (response == null)
        {
            state = ExchangeResult.ConnectError;
            errorText = "网络连接错误，请确保您在稳定的网络。";
        }
        else if (response.status == 200)
        {
            Log.Fenmetro("response method: " + method.ToString());
            // A reply with no body fails like an error reply, so the queue moves on.
            if (string.IsNullOrEmpty(response.Text))
            {
                state = ExchangeResult.Error;
                errorText = "[Exchange Error]:" + response.status;
            }
            else
            {
                ExchangeData resultExchangeData = ConvertHelper1.DeserializeFromBase64String<ExchangeData>(response.Text);
                // An Error envelope fails without retry, and its body becomes the message.
                if (resultExchangeData.header.method == ExchangeMethod.Error)
                {
                    state = ExchangeResult.Error;
                    errorText = resultExchangeData.body;
                }
                else
                {
                    // Done is set before the body is decoded and the callbacks run.
                    state = ExchangeResult.Done;

                    TU resultConfig = ConvertHelper1.DeserializeFromBase64String<TU>(resultExchangeData.body);
                    if (action != null)
                        action(resultConfig);
                    // Zero means no server time was sent; otherwise server and local UTC ticks are
                    // stored together.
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
                            // Only nonzero entries act, so isHasNewsFlag is always true here and
                            // zero entries leave flags unchanged, unlike ConvertHelper1.Send.
                            if (resultExchangeData.header.noticeTypeList[i] != 0)
                            {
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
                    }
                    if (resultExchangeData.header.LimitDic != null)
                    {
                        // Each limit config's open state is applied through SetNewGuide, as in
                        // ConvertHelper1.Send but without the log line.
                        foreach (var item in resultExchangeData.header.LimitDic.Values.ToList())
                        {
                            MainSceneManager.SetNewGuide(item.GetLimitId(), item.IsOpen);
                        }
                    }
                }
            }
        }
        else
        {
            Log.Fenmetro("Server Error T_T !!!");
            // Non-200 replies are decoded as an envelope when possible; any other reply fails with
            // the status, so the queue moves on.
            state = ExchangeResult.Error;
            errorText = "[Exchange Error]:" + response.status;
            try
            {
                ExchangeData resultExchangeData = ConvertHelper1.DeserializeFromBase64String<ExchangeData>(response.Text);
                // A null header throws inside the try and is caught, so the status message
                // remains.
                if (resultExchangeData.header.method == ExchangeMethod.Error)
                    errorText = resultExchangeData.body;
            }
            catch (Exception)
            {
            }
        }
        // Every path that reaches the end hands control back to the queue, which handles this
        // exchange's state and starts the next one.
        ExchangeBase.CheckExchange();
    }
}
