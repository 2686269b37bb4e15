/*
 * Holds shared static scan state: the chosen root path, the current cancellation source and the
 * names of USB-attached drives. StartScanSearchFile adds the FileEx.LongPre prefix to the path,
 * cancels any earlier run, installs a new token source and then fills the drive list from a WMI
 * query on a worker task. GetExternalStorageDevices returns null until a query has succeeded, and
 * a failed or canceled query leaves the earlier list in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using CYSAREX.Common.Extensions;
using CYSAREX.Common.Helper;
using CYSAREX.Common.Statics;

namespace DuplicateFileDeleter.Helper.DiskHelper{
	public static class DiskScanHelper{
		private static string _selectPath;
		private static CancellationTokenSource _cts;
		private static List<string> _externalStorageDevices;

		/// <summary>
		/// 选择路径
		/// </summary>
		public static string SelectPath{
			get => _selectPath;
			set => _selectPath = value;
		}

		/// <summary>
		/// 取消令牌
		/// </summary>
		public static CancellationTokenSource Cts{
			get => _cts;
			private set => _cts = value;
		}

		/// <summary>
		/// 开始扫描搜寻文件目录
		/// </summary>
		/// <returns></returns>
		public static async Task StartScanSearchFile(){
			// The StartsWith check keeps the prefix from being added twice when a scan is started
			// again.
			if(!string.IsNullOrEmpty(_selectPath) && !_selectPath.StartsWith(FileEx.LongPre,StringComparison.Ordinal)){
				_selectPath=FileEx.LongPre+_selectPath;
			}

			Cancel();
			var tokenSource=new CancellationTokenSource();
			Cts=tokenSource;

			try{
				// The token only stops the task if it is canceled before the task starts; a query
				// that is already running does not check it.
				_externalStorageDevices=await Task.Factory.StartNew(LoadExternalStorageDevices,tokenSource.Token);
			}
			catch(OperationCanceledException){
			}
			catch(Exception ex){
				LogHelper.Error(ex);
			}
		}

		/// <summary>
		/// 取消搜索
		/// </summary>
		public static void Cancel(){
			_cts?.Cancel();
		}

		/// <summary>
		/// 获取磁盘列表
		/// </summary>
		/// <returns></returns>
		public static List<string> GetExternalStorageDevices()=>_externalStorageDevices;

		/// <summary>
		/// A null SelectPath lets every path through; otherwise the path must carry the same prefix
		/// form as SelectPath to match.
		/// </summary>
		private static bool IsInSelectPath(string path) => null==SelectPath || path.StartsWith(SelectPath, StringComparison.Ordinal);

		/// <summary>
		/// 查看路径状态
		/// </summary>
		/// <returns></returns>
		public static bool CheckPathStatus(string path) =>ProStatics.SetUpDatas.UnauthorizedPath.All(unauthorizedPath =>!path.StartsWith(unauthorizedPath, StringComparison.Ordinal)) &&
		                                                  (ProStatics.SetUpDatas.IsHideUnauthorizedPath
			                                                  ? !FileHelper.CheckHiddenAttribute(path)
			                                                  : true);

		private static List<string> LoadExternalStorageDevices(){
			using(var searcher=new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB'")){
				// Walks from each USB disk to its partitions and then to their logical disks. A
				// name such as "E:" is kept only if "E:\" exists as a directory.
				return searcher.Get()
					.Cast<ManagementObject>()
					.Where(diskDrive=>diskDrive!=null)
					.SelectMany(diskDrive=>diskDrive.GetRelated("Win32_DiskPartition").Cast<ManagementObject>())
					.SelectMany(partition=>partition.GetRelated("Win32_LogicalDisk").Cast<ManagementBaseObject>())
					.Select(logicalDisk=>Convert.ToString(logicalDisk["Name"]))
					.Where(name=>!string.IsNullOrWhiteSpace(name) && Directory.Exists(name+Path.DirectorySeparatorChar))
					.ToList();
			}
		}
	}
}
