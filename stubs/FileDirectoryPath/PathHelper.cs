// Stand-in for NDepend.Helpers.FileDirectoryPath (NDepend's path library): checks relative and
// absolute paths and resolves a relative path against an absolute folder. Separators may be '\'
// or '/'. A relative path starts with a "." or ".." segment and may climb with ".."; an absolute
// path starts with a drive (C:\) or '/'.
using System;
using System.Collections.Generic;

namespace NDepend.Helpers.FileDirectoryPath
{
    public static class PathHelper
    {
        private static readonly char[] Separators = { '\\', '/' };
        private const string InvalidChars = "<>:\"|?*";

        public static bool IsValidRelativePath(string path, out string error)
        {
            string root;
            List<string> segments;
            return TryParse(path, false, out root, out segments, out error);
        }

        public static bool IsValidAbsolutePath(string path, out string error)
        {
            string root;
            List<string> segments;
            return TryParse(path, true, out root, out segments, out error);
        }

        internal static void Parse(string path, bool absolute, out string root, out List<string> segments)
        {
            string error;
            if (!TryParse(path, absolute, out root, out segments, out error))
                throw new ArgumentException(error, "path");
        }

        private static bool TryParse(string path, bool absolute, out string root, out List<string> segments, out string error)
        {
            root = null;
            segments = new List<string>();
            error = null;
            if (string.IsNullOrEmpty(path))
            {
                error = "The path is empty.";
                return false;
            }

            string rest = path;
            if (path[0] == '/')
            {
                root = "/";
                rest = path.Substring(1);
            }
            else if (path.Length >= 2 && char.IsLetter(path[0]) && path[1] == ':' && (path.Length == 2 || Array.IndexOf(Separators, path[2]) >= 0))
            {
                root = path.Substring(0, 2) + "\\";
                rest = path.Substring(Math.Min(3, path.Length));
            }

            if (absolute && root == null)
            {
                error = "The path is not absolute: it must start with a drive (C:\\) or '/'.";
                return false;
            }
            if (!absolute && root != null)
            {
                error = "The path is absolute, not relative.";
                return false;
            }

            if (rest.Length > 0 && Array.IndexOf(Separators, rest[rest.Length - 1]) >= 0)
                rest = rest.Substring(0, rest.Length - 1);
            if (rest.Length == 0 && absolute)
                return true;

            segments.AddRange(rest.Split(Separators));
            if (!absolute && segments[0] != "." && segments[0] != "..")
            {
                error = "A relative path must start with .\\ or ..\\";
                return false;
            }
            foreach (string segment in segments)
            {
                if (segment.Length == 0)
                {
                    error = "The path holds an empty name (two separators in a row).";
                    return false;
                }
                foreach (char c in segment)
                {
                    if (c < ' ' || InvalidChars.IndexOf(c) >= 0)
                    {
                        error = "The path holds a character not allowed in a name: '" + c + "'.";
                        return false;
                    }
                }
                if (absolute && (segment == "." || segment == ".."))
                {
                    error = "An absolute path cannot hold '.' or '..'.";
                    return false;
                }
            }
            return true;
        }
    }

    public class DirectoryPathAbsolute
    {
        internal readonly string Root;
        internal readonly List<string> Segments;

        public DirectoryPathAbsolute(string path)
        {
            PathHelper.Parse(path, true, out Root, out Segments);
        }
    }

    public class FilePathAbsolute
    {
        private readonly string _path;

        /// <summary>
        /// Internal in this stub and stores the path unchecked, unlike the library's
        /// FilePathAbsolute, which is built through a public constructor that checks the path.
        /// </summary>
        internal FilePathAbsolute(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
        }
    }

    public class FilePathRelative
    {
        private readonly List<string> _segments;

        public FilePathRelative(string path)
        {
            string root;
            PathHelper.Parse(path, false, out root, out _segments);
        }

        public FilePathAbsolute GetAbsolutePathFrom(DirectoryPathAbsolute dir)
        {
            List<string> resolved = new List<string>(dir.Segments);
            foreach (string segment in _segments)
            {
                if (segment == "..")
                {
                    if (resolved.Count == 0)
                        throw new ArgumentException("The relative path climbs above " + dir.Root + ".");
                    resolved.RemoveAt(resolved.Count - 1);
                }
                else if (segment != ".")
                {
                    resolved.Add(segment);
                }
            }
            string separator = dir.Root == "/" ? "/" : "\\";
            return new FilePathAbsolute(dir.Root + string.Join(separator, resolved));
        }
    }
}
