/*
 * Downloads one file over WebRequest into memory, reporting progress through a static event, then
 * writes the bytes to a local file. Any exception ends the attempt with a false result instead of
 * propagating.
 */
using System;
using System.IO;
using System.Net;

namespace valnelia
{
    /// <summary>
    /// Payload for bytesDownloaded; one instance is reused for every event of a download, so a
    /// handler that keeps it sees later values.
    /// </summary>
    public class ByteArgs : EventArgs
    {
        private int _downloaded;
        private int _total;
        public int downloaded { set { _downloaded = value; } get { return _downloaded; } }
        public int total { set { _total = value; } get { return _total; } }
    }

    /// <summary>
    /// Handler of webdata.bytesDownloaded.
    /// </summary>
    public delegate void BytesDownloadedEventHandler(ByteArgs e);

    class webdata
    {
        /// <summary>
        /// Static, so every subscriber hears every download from any caller.
        /// </summary>
        public static event BytesDownloadedEventHandler bytesDownloaded;

        public static bool downloadFromWeb(string URL, string file, string targetFolder)
        {
            WebResponse myResp = null;
            try
            {
                byte[] allBytes = new byte[0];
                // The address and the target path are built by plain concatenation, so URL and
                // targetFolder must end with their separators.
                WebRequest myReq = WebRequest.Create(URL + file);
                myResp = myReq.GetResponse();
                Stream myStream = myResp.GetResponseStream();
                byte[] buffer = new byte[1024];
                // ContentLength is cast to int and reported as the total before any bytes are
                // read.
                int total = (int)myResp.ContentLength;

                // Signals that number of bytes that are to be downloaded
                ByteArgs b = new ByteArgs();
                b.downloaded = 0;
                b.total = total;
                if (bytesDownloaded != null)
                    bytesDownloaded(b);

                MemoryStream memStream = new MemoryStream();
                while (true)
                {
                    int downloaded = myStream.Read(buffer, 0, buffer.Length);

                    // Normal download, no error has occurred
                    if (downloaded == 0)
                    {
                        // Set downloaded to total as last bar update might
                        // have been cut off due to small packet.
                        b.downloaded = total;
                        b.total = total;
                        if (bytesDownloaded != null)
                            bytesDownloaded(b);
                        break;
                    }
                    else
                    {
                        memStream.Write(buffer, 0, downloaded);

                        // Signals that we have more bytes, so update the progressbar
                        b.downloaded = downloaded;
                        b.total = total;
                        if (bytesDownloaded != null)
                            bytesDownloaded(b);
                    }
                }

                allBytes = memStream.ToArray();

                myStream.Close();
                memStream.Close();

                // FileMode.Create overwrites an existing file of that name.
                FileStream fs = new FileStream(targetFolder + file, FileMode.Create);
                fs.Write(allBytes, 0, allBytes.Length);
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                if (myResp != null)
                    myResp.Close();
                return false;
            }
        }
    }
}
