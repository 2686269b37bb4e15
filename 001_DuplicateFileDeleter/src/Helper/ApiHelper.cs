/*
 * Defines two result shapes for data returned over a pipe, plus static checks for network
 * reachability. Reachability is tested three ways: the Windows connected-state query, an ICMP ping
 * run on the thread pool and raced against a timer, and an HTTP GET cancelled at a deadline. The
 * ping and HTTP checks turn any exception into false instead of throwing.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DuplicateFileDeleter.Helper
{
	public class PipeReturnResult
	{
		public int Err_code { get; set; }
		public int function { get; set; }
		public string Jpeg_info { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public int Duration { get; set; }
		public string Manufacture { get; set; }
	}

	/// <summary>
	/// Generic form of the result, carrying a command byte, a status code, a message and a payload
	/// of type T.
	/// </summary>
	public class PipeReturnResult<T>
	{
		public sbyte Cmd { get; set; }
		public int Code { get; set; }
		public string Msg { get; set; }
		public T Data { get; set; }
	}

	public class NetWorkHelper
	{
		[DllImport("wininet.dll")]
		private extern static bool InternetGetConnectedState(ref int Description, int ReservedValue);

		/// <summary>
		/// 判断网络是否连接
		/// </summary>
		public static bool IsConnectInternet()
		{
			// The call fills in the connection flags, but only its true or false return value is
			// used.
			int connectionFlags = 0;
			return InternetGetConnectedState(ref connectionFlags, 0);
		}

		/// <summary>
		/// 判断地址是否可以ping通
		/// </summary>
		public static async Task<bool> CheckPingAsync(string url, int timeout = 5000)
		{
			// 创建取消令牌源
			using (var cts = new System.Threading.CancellationTokenSource())
			{
				// 等待任务在指定的超时时间内完成
				Task<bool> sendTask = Task.Run(() => NetworkPing(url));
				// The timeout is a delay that races the ping; cancelling the token after either
				// one finishes stops the timer.
				Task timeoutTask = Task.Delay(timeout, cts.Token);
				try
				{
					// 等待任一任务完成
					var completedTask = await Task.WhenAny(sendTask, timeoutTask);
					// If the ping wins, its own result is returned; otherwise the ping keeps
					// running unobserved, so with timeout 5000 a 6-second ping yields false at 5
					// seconds.
					if (completedTask == sendTask)
					{
						// 发送任务在超时时间内完成，取消超时任务
						cts.Cancel();
						// 返回发送任务的结果
						return await sendTask;
					}
					else
					{
						// 超时，取消超时任务
						cts.Cancel();
						// 返回false，表示超时
						return false;
					}
				}
				catch
				{
					return false;
				}
			}
		}

		public static bool NetworkPing(string url)
		{
			using (Ping ping = new Ping())
			{
				// Ping网站地址并检查返回的状态
				try
				{
					// An unresolvable host, an empty address or a network error throws here and is
					// reported as false, the same as a failed reply.
					// A URL such as "https://host/path" is pinged by its host name.
					PingReply reply = ping.Send(Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && !string.IsNullOrEmpty(uri.Host) ? uri.Host : url);
					return reply.Status == IPStatus.Success;
				}
				catch
				{
					return false;
				}
			}
		}

		public static async Task<bool> CheckWebsiteAccessibleAsync(string url, int timeout = 5000)
		{
			try
			{
				using (var cts = new System.Threading.CancellationTokenSource())
				using (var client = new HttpClient())
				{
					var task = client.GetAsync(url, cts.Token);
					// The deadline starts just after the request begins; when it fires, the await
					// throws and the catch returns false, while a non-2xx reply also gives false.
					cts.CancelAfter(timeout);
					var response = await task;
					return response.IsSuccessStatusCode;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
