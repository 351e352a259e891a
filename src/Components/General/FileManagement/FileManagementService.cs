/*
 * Reads directory and file names from disk and works on an in-memory tree of DirectoryEditModel
 * nodes. The two listing methods return the bare names of a path's immediate children, and they
 * return an empty or partial list instead of throwing. The tree helpers find the node for a given
 * path by following path prefixes, and clear highlight flags along highlighted branches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class FileManagementService : IFileManagementService
    {
        /// <summary>
        /// Returns only the last segment of each subdirectory path, for example "docs" for
        /// "/data/docs". Any exception, such as one for a missing or unreadable path, is swallowed.
        /// </summary>
        public List<string> GetDirectories(string path)
        {
            List<string> subdirectoryEntries = new List<string>();
            try
            {
               var directoryList = Directory.GetDirectories(path);

               foreach(var item in directoryList)
                {
                    subdirectoryEntries.Add(new DirectoryInfo(item).Name);
                }
            }
            catch (Exception)
            {
            }

            return subdirectoryEntries;
        }

        /// <summary>
        /// Lists by name only the files directly in the given directory, not those in
        /// subdirectories, and a failure yields an empty list.
        /// </summary>
        public List<string> GetFiles(string path)
        {
            List<string> filesEntries = new List<string>();
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(path);
                FileInfo[] Files = dInfo.GetFiles();
                foreach (FileInfo file in Files)
                {
                    filesEntries.Add(file.Name);
                }
            }
            catch (Exception)
            {
            }

            return filesEntries;
        }

        /// <summary>
        /// Finds the node whose Path equals path, descending only into directories whose path is a
        /// prefix of it. Appending the separator keeps "/a/bc" from matching under "/a/b". For path
        /// "/a/b/c" and a root at "/a", it checks the children of "/a" for an exact match, then
        /// recurses into "/a/b" and finds "/a/b/c" there. The result stays null if no branch
        /// matches or directory is null.
        /// </summary>
        private void IsPathInDirectory(string path, DirectoryEditModel directory, out DirectoryEditModel? result)
        {
            result = null;

            if(directory != null) {

                
                if(directory.Path == path)
                {
                    result = directory;
                }
                else if(path.StartsWith(directory.Path + Path.DirectorySeparatorChar)){

                    if(directory.SubDirectories != null) {

                        DirectoryEditModel? dir = null;

                        // Search for direct match

                        dir = directory.SubDirectories.FirstOrDefault(d => path == d.Path);

                        if(dir != null)
                        {
                             result = dir;
                        }
                        else
                        {
                            // search the children

                            dir = directory.SubDirectories.FirstOrDefault(d => path.StartsWith(d.Path + Path.DirectorySeparatorChar));

                            if(dir != null) {
                                IsPathInDirectory(path, dir, out result); 

                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Recurses only through directories that were highlighted, so a highlighted child below a
        /// parent that is not highlighted keeps its flag.
        /// </summary>
        public void DeHighlightDirectories(List<DirectoryEditModel> directories)
        {
            foreach (var dir in directories.Where(x => x.IsHighlighted))
            {
                dir.IsHighlighted = false;

                if (dir.SubDirectories != null)
                {
                    DeHighlightDirectories(dir.SubDirectories);
                }
            }
                
                
        }

        /// <summary>
        /// Directory.Exists returns false rather than throwing for null, empty or invalid paths and
        /// for paths that name a file.
        /// </summary>
        public bool CheckRootDirectory(string path)
        {
           if(Directory.Exists(path))
           {
                return true;
           }
            return false;
        }
    }

}
