// Stand-in for the update server that UpdateChecker asks, which cannot be had here.
// Started as: UpdateServer.exe <prefix> <token> <folder>. A request whose Token header equals
// <token> gets 200 with the text of the file in <folder> named by the last segment of its path
// (the newest published version), or 404 where there is no such file; any other token gets
// 401 Unauthorized. It serves until it is stopped.
using System.IO;
using System.Net;
using System.Text;

namespace UpdateServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                var response = context.Response;
                var segments = context.Request.Url.Segments;
                var file = Path.Combine(args[2], segments[segments.Length - 1]);
                if (context.Request.Headers["Token"] != args[1])
                {
                    response.StatusCode = 401;
                }
                else if (File.Exists(file))
                {
                    var body = Encoding.UTF8.GetBytes(File.ReadAllText(file));
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }
    }
}
