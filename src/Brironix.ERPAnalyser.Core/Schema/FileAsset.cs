using System.IO;

namespace Brironix.ERPAnalyser.Schema
{
    public enum CloudFolderCategoryType
    {
        Configurator
    }

    public class FileAsset
    {
        public string FileName { get; set; }

        // the path where the file was found
        public string OriginalPath { get; set; }

        // the cloud folder where the file belongs: the category followed by the sub-folder
        public string CloudFolder { get; set; }

        /// <summary>
        /// Category and subFolder are joined with no separator: "/CHAIR/Dependancies" gives
        /// "Configurator/CHAIR/Dependancies", and an empty or null subFolder gives "Configurator".
        /// </summary>
        public static FileAsset CreateFileAsset(string fileName, CloudFolderCategoryType category, string subFolder)
        {
            return new FileAsset
            {
                FileName = Path.GetFileName(fileName),
                OriginalPath = fileName,
                CloudFolder = category + subFolder
            };
        }
    }
}
