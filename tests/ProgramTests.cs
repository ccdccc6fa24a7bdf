/*
 * Runs Program.Main against a temporary directory tree built fresh for each test, and checks its
 * exit code and what it writes to the console.
 */
using System;
using System.IO;
using Xunit;

namespace rpcbuild.Tests
{
    public class ProgramTests : IDisposable
    {
        static readonly char sep = Path.DirectorySeparatorChar;
        /// <summary>
        /// A random name under the temp folder gives each test instance its own tree, which Dispose
        /// deletes recursively.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProgramTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "a", "b"));
            File.WriteAllText(Path.Combine(root, "top.txt"), "");
            File.WriteAllText(Path.Combine(root, "a", "x.txt"), "");
            File.WriteAllText(Path.Combine(root, "a", "b", "y.txt"), "");
        }

        public void Dispose() => Directory.Delete(root, true);

        static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(args));
            return output.ToString();
        }

        [Fact]
        public void FileSearchPrintsEachFoundFileOnce()
        {
            string y = root + sep + "a" + sep + "b" + sep + "y.txt";
            string top = root + sep + "top.txt";
            string nl = Environment.NewLine;
            // The expected output follows argument order, y then top, with nothing for none.txt,
            // which does not exist.
            Assert.Equal(y + "<file target path=" + y + "> " + nl + top + "<file target path=" + top + "> " + nl,
                Run(root, y, top, root + sep + "none.txt"));
        }

        [Fact]
        public void FolderSearchListsOnlyItsOwnFiles()
        {
            string a = root + sep + "a";
            // Only x.txt, a's direct file, is expected, with its bare name in the path attribute;
            // y.txt in the nested b is absent.
            Assert.Equal(a + sep + "x.txt<file path=x.txt> " + Environment.NewLine, Run(root + sep, a + sep));
        }

        [Fact]
        public void MissingFolderReturnsOne()
        {
            // Main is called directly because an absent folder yields exit code 1, which Run's
            // zero check would reject.
            Assert.Equal(1, Program.Main(new[] { root + sep + "none", "f.txt" }));
        }
    }
}
