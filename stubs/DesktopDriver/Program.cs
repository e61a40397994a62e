// Stand-in for the Winium desktop driver and the Windows host that it drives (the spreadsheet
// host, its warehouse add-in and that add-in's sign-in), none of which runs here. It answers the
// JSON wire protocol on localhost:9999 over a plain text description of the host's window, read
// from the file that the 'app' capability names: one element a line, class name, name and
// automation id, tab-separated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Rebates_Automation
{
    class DesktopDriver
    {
        static readonly string[] Locators = { "class name", "name", "id" };
        static string[][] Elements = new string[0][];
        static int Focused;

        static void Main()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:9999/");
            try
            {
                listener.Start();
            }
            catch (HttpListenerException ex)
            {
                Console.WriteLine("Desktop driver stand-in: port 9999 is taken (" + ex.Message + "), exiting");
                return;
            }
            Console.WriteLine("Desktop driver stand-in listening on http://localhost:9999/");
            while (true)
            {
                Task<HttpListenerContext> request = listener.GetContextAsync();
                if (!request.Wait(30000))
                {
                    Console.WriteLine("Desktop driver stand-in: no request for 30 s, exiting");
                    return;
                }
                Answer(request.Result);
            }
        }

        static void Answer(HttpListenerContext context)
        {
            // Session and element ids are left out, so "/session/1/element/4/click" reads
            // "POST session/element/click".
            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            string command = context.Request.HttpMethod + " " + string.Join("/", path.Where((part, i) => i != 1 && i != 3 || part == "active"));
            int status = 0;
            object value;
            try
            {
                string text = new StreamReader(context.Request.InputStream).ReadToEnd();
                JsonElement body = text.Length > 0 ? JsonDocument.Parse(text).RootElement : default;
                switch (command)
                {
                    case "POST session":
                        string app = body.GetProperty("desiredCapabilities").GetProperty("app").GetString();
                        Elements = File.ReadAllLines(app).Select(line => (line + "\t\t").Split('\t')).ToArray();
                        Focused = 0;
                        Console.WriteLine("Launched " + app + " (" + Elements.Length + " elements)");
                        value = new Dictionary<string, object> { ["app"] = app };
                        break;
                    case "POST session/element":
                    case "POST session/elements":
                        string by = body.GetProperty("using").GetString();
                        string wanted = body.GetProperty("value").GetString();
                        int field = Array.IndexOf(Locators, by);
                        List<object> found = Enumerable.Range(0, Elements.Length).Where(i => field >= 0 && Elements[i][field] == wanted).Select(Reference).ToList();
                        if (command.EndsWith("elements"))
                        {
                            value = found;
                        }
                        else if (found.Count > 0)
                        {
                            value = found[0];
                        }
                        else
                        {
                            status = 7;
                            value = new { message = "no such element: " + by + " '" + wanted + "'" };
                        }
                        break;
                    case "POST session/element/active":
                        // This gives the element clicked last (element 0 after a new session). The
                        // real driver gives the element that really has keyboard focus.
                        value = Reference(Focused);
                        break;
                    case "POST session/element/click":
                        Focused = int.Parse(path[3]);
                        Console.WriteLine("Click " + Label(Focused));
                        value = null;
                        break;
                    case "POST session/element/value":
                        string keys = string.Concat(body.GetProperty("value").EnumerateArray().Select(key => key.GetString()));
                        // This only prints the keys, while the real driver sends them to the
                        // element.
                        Console.WriteLine("Type \"" + keys + "\" into " + Label(int.Parse(path[3])));
                        value = null;
                        break;
                    default:
                        status = 9;
                        value = new { message = "unknown command: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath };
                        break;
                }
            }
            catch (Exception ex)
            {
                // An app file that can't be read, or a request that can't be understood.
                status = 13;
                value = new { message = ex.Message };
            }
            byte[] answer = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { sessionId = "1", status, value }));
            context.Response.StatusCode = status == 0 ? 200 : status == 9 ? 501 : 500;
            context.Response.ContentType = "application/json;charset=utf-8";
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }

        static object Reference(int element)
        {
            return new Dictionary<string, string> { ["ELEMENT"] = element.ToString() };
        }

        // The element's name, else its automation id, else its class name.
        static string Label(int element)
        {
            string[] fields = Elements[element];
            return fields[1].Length > 0 ? fields[1] : fields[2].Length > 0 ? fields[2] : fields[0];
        }
    }
}
