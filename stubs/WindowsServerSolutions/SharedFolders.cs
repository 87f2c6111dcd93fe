// Stand-in for the server's shared folders, which the service reads from the host: the
// subfolders of the directory that the setting SharedFoldersRoot names.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.WindowsServerSolutions.Storage
{
    public class SharedFolder
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }
    }

    public static class SharedFolders
    {
        /// <summary>
        /// Each folder's id is made from its name, so it stays the same from run to run.
        /// </summary>
        public static SharedFolder[] GetAll()
        {
            using (MD5 md5 = MD5.Create())
            {
                return new DirectoryInfo(ConfigurationManager.AppSettings["SharedFoldersRoot"]).GetDirectories()
                    .OrderBy(d => d.Name)
                    .Select(d => new SharedFolder { Id = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(d.Name))), Name = d.Name, Path = d.FullName })
                    .ToArray();
            }
        }
    }
}
