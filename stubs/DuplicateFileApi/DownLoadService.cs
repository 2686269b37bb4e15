// Stand-in for the outside DuplicateFileApi download service and its module resolver: the service fetches the bytes a URL names.
using System;
using System.Collections.Generic;
using System.Net;

namespace DuplicateFileApi
{
    public interface IDownLoadService
    {
        /// <summary>The bytes at path; categoriesInfo only labels the request. Null when it cannot be fetched.</summary>
        byte[] GetComBinCategoriesPath(string path, string categoriesInfo);
    }

    public class DownLoadService : IDownLoadService
    {
        public byte[] GetComBinCategoriesPath(string path, string categoriesInfo)
        {
            try
            {
                using (var client = new WebClient())
                {
                    return client.DownloadData(path);
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }

    public static class ModuleExtensions
    {
        private static readonly Dictionary<Type, object> Modules = new Dictionary<Type, object>
        {
            { typeof(IDownLoadService), new DownLoadService() }
        };

        public static T Resolve<T>() => (T)Modules[typeof(T)];
    }

    public static class InternalNames
    {
        public static class ResourcesNames
        {
            /// <summary>Name of the folder of files kept for offline use.</summary>
            public const string OfflineStoreFolder = "OfflineStore";
        }
    }
}
