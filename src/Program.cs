/*
 * Resolves command-line names against a folder tree and prints a line for each match. Main takes
 * the folder, then sends each later argument to one of two recursive searches by whether it ends
 * with a directory separator. getDirectory lists the files of the directory whose path matches.
 * getFileName prints the file whose full path matches. A missing starting folder surfaces as
 * DirectoryNotFoundException, which Main turns into exit code 1.
 */
using System;
using System.IO;

namespace rpcbuild
{
    class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: rpcbuild <folder> <name>...");
                return 1;
            }
            // Trailing separators are trimmed because getDirectory appends one itself before
            // comparing, so "src/" becomes "src".
            string folder = args[0].TrimEnd(Path.DirectorySeparatorChar);
            try
            {
                for (int i = 1; i < args.Length; i++)
                {
                    // A trailing separator marks a directory request. The separator is kept so it
                    // can match getDirectory's comparison.
                    if (args[i].EndsWith(Path.DirectorySeparatorChar))
                        getDirectory(folder, args[i]);
                    else
                        getFileName(folder + Path.DirectorySeparatorChar, args[i]);
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // Only the missing-directory case is caught here. Other IO errors propagate out of
                // Main.
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }

        public static void getFileName(string path, string name)
            {
                // Get the subdirectories for the specified directory.
                DirectoryInfo dir = new DirectoryInfo(path);
                if (!dir.Exists)
                {
                    throw new DirectoryNotFoundException(
                        "Directory does not exist: " + path);
                }

                DirectoryInfo[] dirs = dir.GetDirectories();
                FileInfo[] files = dir.GetFiles();
                
                foreach (FileInfo file in files)
                {
                    // The name must carry the folder prefix. For folder "src" and name "src/a.cs",
                    // the check "src/" + "a.cs" matches.
                    if (path + file.Name == name)
                    {
                        Console.WriteLine(path + file.Name + "<file target path=" + path + file.Name + "> ");
                        // This ends only the current level. Callers keep scanning their remaining
                        // subdirectories.
                        return;
                    }
                }
                foreach (DirectoryInfo subdir in dirs)
                {
                    getFileName(path + subdir.Name + Path.DirectorySeparatorChar, name);
                }
                return;
            }
        
        public static void getDirectory(string path, string name)
            {
                // Get the subdirectories for the specified directory.
                DirectoryInfo dir = new DirectoryInfo(path);
                if (!dir.Exists)
                {
                    throw new DirectoryNotFoundException(
                        "Directory does not exist: " + path);
                }

                DirectoryInfo[] dirs = dir.GetDirectories();
                FileInfo[] files = dir.GetFiles();

                // For folder "src" and name "src/lib/", the check fails at "src/" and succeeds one
                // level down at "src/lib/".
                if (path + Path.DirectorySeparatorChar == name)
                {
                    foreach (FileInfo file in files)
                        {
                            // The relative path is just the file name, since the file sits
                            // directly under path. Subdirectories are not listed.
                            Console.WriteLine(path + Path.DirectorySeparatorChar + file.Name + "<file path=" + Path.GetRelativePath(path, path + Path.DirectorySeparatorChar + file.Name) + "> ");
                        }
                }
                else
                {
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        getDirectory(path + Path.DirectorySeparatorChar + subdir.Name, name);
                    }
                    return;
                }
            }

    }
}
