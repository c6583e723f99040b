/*
 * Holds launcher-wide settings as static state that any code in the process can read or change
 * through plain get/set properties, with no locking or validation. Most values start as null or
 * false, while the three URL fields, NoUpdate and the two lists start with fixed values.
 * Groupinglists holds Person entries keyed by string. LoadVersion turns a file's bytes into a
 * SHA-256 hex digest and returns an empty string when anything fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;

namespace Launcher_win
{
    public static class Config
    {
        private static string _host;
        private static bool _useLogin;
        private static string _username;
        private static string _password;
        private static bool _noUpdate = false;
        private static string _webUrl = "http://swd.example/jgsy.html";
        private static string _noticeUrl = "http://swd.example/gonggao.html";
        private static string _noticeUr2 = "http://swd.example/gonggao.html";
        private static string _payUrl;
        private static string _grouping;
        private static bool _upDateSwitch;
        /// <summary>
        /// A public field with no property wrapper, so any code can write it directly; it starts at
        /// 0.
        /// </summary>
        public static byte ShieldSwitch;
        private static bool _partitionStatus;
        private static object _pListFileName;
        /// <summary>
        /// Created once at type initialization and shared by all callers; it is mutable and has no
        /// locking, so concurrent writers must coordinate themselves.
        /// </summary>
        public static Dictionary<string, List<Person>> Groupinglists = new Dictionary<string, List<Person>>();
        private static bool _needUpdate;
        private static bool _isStandby;

        /// <summary>
        /// A public mutable list, so its three entries can be added to or removed at runtime.
        /// </summary>
        public static List<string> ValidInterface = new List<string>
        {
            "203.0.113.1",
            "203.0.113.2",
            "203.0.113.3"
        };

        /// <summary>
        /// Seven sizes, not ordered by area: 1366x768 (1,049,088 pixels) comes before 1280x800
        /// (1,024,000 pixels).
        /// </summary>
        public static List<Size> ValidResolutions = new List<Size>
        {
            new Size(800, 600),
            new Size(1024, 768),
            new Size(1366, 768),
            new Size(1280, 800),
            new Size(1440, 900),
            new Size(1600, 900),
            new Size(1920, 1080)
        };

        public static string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public static bool UseLogin
        {
            get { return _useLogin; }
            set { _useLogin = value; }
        }

        public static string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public static string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public static bool NoUpdate
        {
            get { return _noUpdate; }
            set { _noUpdate = value; }
        }

        public static string WebUrl
        {
            get { return _webUrl; }
            set { _webUrl = value; }
        }

        public static string NoticeUrl
        {
            get { return _noticeUrl; }
            set { _noticeUrl = value; }
        }

        public static string NoticeUr2
        {
            get { return _noticeUr2; }
            set { _noticeUr2 = value; }
        }
        public static string PayUrl
        {
            get { return _payUrl; }
            set { _payUrl = value; }
        }

        public static string Grouping
        {
            get { return _grouping; }
            set { _grouping = value; }
        }

        public static bool UpDateSwitch
        {
            get { return _upDateSwitch; }
            set { _upDateSwitch = value; }
        }

        public static bool PartitionStatus
        {
            get { return _partitionStatus; }
            set { _partitionStatus = value; }
        }

        /// <summary>
        /// Typed as object, so callers must cast whatever they stored here.
        /// </summary>
        public static object PListFileName
        {
            get { return _pListFileName; }
            set { _pListFileName = value; }
        }

        public static bool NeedUpdate
        {
            get { return _needUpdate; }
            set { _needUpdate = value; }
        }

        public static bool IsStandby
        {
            get { return _isStandby; }
            set { _isStandby = value; }
        }

        /// <summary>
        /// Hashes the whole file as a stream, so the file is never fully loaded into memory.
        /// BitConverter yields pairs such as "AB-01-…"; removing dashes and lowercasing gives
        /// "ab01…", always 64 characters for SHA-256.
        /// </summary>
        public static string LoadVersion(string VersionPath)
        {
            try
            {
                using (var sha256 = SHA256.Create())
                {
                    using (var stream = File.OpenRead(VersionPath))
                    {
                        return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", "").ToLower();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached on any exception, such as a missing file, a null or empty path, or denied
            // access. A real digest is never empty, so comparing the result with "" detects
            // failure.
            return "";
        }
    }
}
