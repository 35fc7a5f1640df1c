/*
 * Checks for a newer release by downloading a version string from the given server and comparing
 * it with the running assembly's version. Any failure along the way counts as no update.
 */
using System;
using System.Reflection;
using System.Net;
using System.IO;

namespace dradaVan
{
    class SoftwareUpdate
    {
        //******************Check New Version*********************
        public static bool NewSoftwareAvailable(string server)
        {
            // Stays false on any failure, such as a network error, an error status or a body that
            // does not parse as a version.
            bool updateavailable = false;
            try
            {
                // WebRequest.Create yields an HttpWebRequest only for http or https addresses; any
                // other scheme gives null here, and the resulting exception ends in the catch.
                HttpWebRequest myRequest = WebRequest.Create(server) as HttpWebRequest;
                using (HttpWebResponse myResponse = myRequest.GetResponse() as HttpWebResponse)
                {
                    if (myResponse.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader stream = new StreamReader(myResponse.GetResponseStream());

                        //READ LATEST VERSION
                        Version LatestVersion = new Version(stream.ReadToEnd());
                        // The whole body is parsed as the version, so it must hold only a version
                        // string. CompareTo compares the components in order, so 1.2.10 counts as
                        // newer than 1.2.9.
                        Version MyVersion = Assembly.GetExecutingAssembly().GetName().Version;

                        // COMPARE VERSION
                        if (LatestVersion.CompareTo(MyVersion) > 0)
                            updateavailable = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return updateavailable;
        }
    }
}
