/*
 * Appends text to a log file given by a folder and a file name. CreateFile must be called before
 * WriteLine or CloseFile, because both use the writer it opens.
 */
using System.IO;

namespace PelvaLor
{
    public class FileWriter
    {
        private StreamWriter _objStreamWriter;
        private string _filePath;
        private string _fileName;

        public FileWriter(string path, string fileName)
        {
            _filePath = path;
            _fileName = fileName;
        }

        public void CreateFile()
        {
            // Opens the file in append mode, so log text from earlier runs is kept, and AutoFlush
            // writes each line out at once.
            _objStreamWriter = new StreamWriter(_filePath + "\\" + _fileName, true);
            _objStreamWriter.AutoFlush = true;
        }

        public void CloseFile()
        {
            _objStreamWriter.Flush();
            _objStreamWriter.Close();
        }

        public void WriteLine(string lineText)
        {
            _objStreamWriter.WriteLine(lineText);
        }

        #region Properties

        /// <summary>
        /// Changing FilePath or FileName after CreateFile does not affect the writer that is
        /// already open.
        /// </summary>
        public string FilePath
        {
            get
            {
                return _filePath;
            }

            set
            {
                _filePath = value;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                _fileName = value;
            }
        }


        #endregion
    }
}
