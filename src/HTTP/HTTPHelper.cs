using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace HTTP {
	/// <summary>
	/// State of one disk cache load for a request.
	/// </summary>
	public class DiskCacheOperation {
		// 缓存操作是否执行完成
		public bool isDone = false;
		// 数据是否从文件缓存中加载的
		public bool fromCache = false;
		// 对应的Request对象实例
		public Request request;
	}

	//自定义的Http异常
	public class HTTPException : Exception {
		public HTTPException(string message) : base(message)
		{
		}
	}
}
