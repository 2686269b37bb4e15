/*
 * Constants shared across the app: integer status codes, result strings, a database name, and the
 * names of a video service's shared memory and its event.
 */
using System.Windows;
using System.Xml.Serialization;

namespace DuplicateFileDeleter.Helper
{
	public static class ConstantParameters
	{
		/// <summary>
		/// Success is 0, while stop (-99) and memory error (-90) are both negative.
		/// </summary>
		public const int WsSuccessCode = 0;

		public const int WsStopCode = -99;

		public const int WsMemoryErrorCode = -90;

		public const string DatabaseName = "telrirel_Dupliicate_File_Deleter_Win";

		public const string VideoOtherResult = "VideoOther";

		public const string FinishResult = "Finish";

		public const string StopResult = "Stop";

		public const string OtherResult = "Other";

		public const string VideoServiceShareMemory = "video_service_share_memory";

		public const string VideoServiceShareMemoryEvent = "video_service_share_memory_event";

		public const string TempRepair = "tempRepair";
	}
}
