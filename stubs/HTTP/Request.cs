// Stand-in for UnityHTTP (HTTP.Request / HTTP.Response); src/HTTP holds the rest of that library.
// A real HTTP exchange on System.Net.Http: Send() returns at once, the caller polls isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
    public class Request
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };

        public string method = "GET";
        public Uri uri;
        public byte[] bytes;
        /// <summary>Seconds before an unfinished exchange fails with a TimeoutException.</summary>
        public int timeout = 30;
        public Response response;
        public Exception exception;
        public volatile RequestState state = RequestState.Waiting;
        volatile bool done;
        readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public Request(string method, string uri) : this(method, uri, null) { }
        public Request(string method, string uri, byte[] bytes)
        {
            this.method = method;
            this.uri = new Uri(uri);
            this.bytes = bytes;
        }

        public bool isDone { get { return done; } }

        /// <summary>The request body as UTF-8 text.</summary>
        public string Text
        {
            get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); }
            set { bytes = value == null ? null : Encoding.UTF8.GetBytes(value); }
        }

        public void AddHeader(string name, string value)
        {
            List<string> values;
            if (!headers.TryGetValue(name, out values)) headers[name] = values = new List<string>();
            values.Add(value);
        }

        /// <summary>Starts the exchange in the background; on a transport failure response stays null and exception is set.</summary>
        public void Send()
        {
            done = false;
            response = null;
            exception = null;
            state = RequestState.Waiting;
            // Counted as network work, so frames driven by the host wait for the answer in real time.
            UnityEngine.Engine.BeginIO();
            Task.Run(async () => {
                try
                {
                    using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
                    using (var message = new HttpRequestMessage(new HttpMethod(method), uri))
                    {
                        if (bytes != null) message.Content = new ByteArrayContent(bytes);
                        foreach (var h in headers)
                            if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                            {
                                message.Content.Headers.Remove(h.Key);
                                message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        try
                        {
                            using (var reply = await client.SendAsync(message, cts.Token))
                            {
                                state = RequestState.Reading;
                                var r = new Response((int)reply.StatusCode, await reply.Content.ReadAsByteArrayAsync(cts.Token));
                                foreach (var h in reply.Headers) r.headers[h.Key] = new List<string>(h.Value);
                                foreach (var h in reply.Content.Headers) r.headers[h.Key] = new List<string>(h.Value);
                                response = r;
                            }
                        }
                        catch (OperationCanceledException) when (cts.IsCancellationRequested)
                        {
                            throw new TimeoutException("HTTP request timed out after " + timeout + " s: " + uri);
                        }
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }
                state = RequestState.Done;
                done = true;
                UnityEngine.Engine.EndIO();
            });
        }
    }

    public class Response
    {
        public int status;
        public byte[] bytes;
        internal readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public Response(int status, byte[] bytes)
        {
            this.status = status;
            this.bytes = bytes;
        }

        /// <summary>The body as UTF-8 text.</summary>
        public string Text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }
    }
}
