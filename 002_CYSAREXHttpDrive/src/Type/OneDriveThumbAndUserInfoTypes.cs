/*
 * Data shapes whose lowercase property names mirror JSON fields: one thumbnail response holding a
 * list of thumbnail sets, and one user profile.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CYSAREX.HttpDrive.Type
{
    public class OneDriveThumbInfoType
    {
        /// <summary>
        /// Each entry is one thumbnail set with large, medium and small images.
        /// </summary>
        public List<OneDriveThumbInfo> value { get; set; }
    }

    /// <summary>
    /// The three size classes have identical members but stay separate types, each with a height, a
    /// width and a url.
    /// </summary>
    public class OneDriveLargeImgInfo
    {
        public int height { get; set; }
        public string url { get; set; }
        public int width { get; set; }
    }

    public class OneDriveMediumImgInfo
    {
        public int height { get; set; }
        public string url { get; set; }
        public int width { get; set; }
    }

    public class OneDriveSmallImgInfo
    {
        public int height { get; set; }
        public string url { get; set; }
        public int width { get; set; }
    }

    public class OneDriveThumbInfo
    {
        public string id { get; set; }
        public OneDriveLargeImgInfo large { get; set; }
        public OneDriveMediumImgInfo medium { get; set; }
        public OneDriveSmallImgInfo small { get; set; }
    }


    /// <summary>
    /// A profile with id, display and split names, preferred language and mail.
    /// </summary>
    public class OneDriveUserInfoType
    {

        public string id { get; set; }

        public string displayName { get; set; }

        public string surname { get; set; }

        public string givenName { get; set; }

        public string preferredLanguage { get; set; }

        public string mail { get; set; }

    }
}
