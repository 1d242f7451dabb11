// iW8 cloud stand-in: an HTTP store on 127.0.0.1 (the program finds it at the company setting iW8Address) that keeps
// what the program synchronizes as files of its folder. GET of a file gives it, GET of a folder ("path/") lists its
// names, PUT writes a file (or makes a folder when the path ends with "/"), POST appends to a file; what does not
// exist answers 404.
// Usage: iW8CloudStandIn <port> <folder>
using System.Net;

int port = args.Length > 0 ? int.Parse(args[0]) : 8070;
string root = Path.GetFullPath(args.Length > 1 ? args[1] : "iw8");
Directory.CreateDirectory(root);
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("iW8 cloud stand-in on http://127.0.0.1:" + port + "/, data in " + root);
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    HttpListenerRequest request = context.Request;
    string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(request.Url!.AbsolutePath).TrimStart('/')));
    byte[] answer = [];
    int status = 200;
    if (!path.StartsWith(root))
        status = 403;
    else if (request.HttpMethod == "GET" && Directory.Exists(path))
        answer = System.Text.Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFileSystemEntries(path).Select(Path.GetFileName)));
    else if (request.HttpMethod == "GET")
        status = File.Exists(path) ? 200 : 404;
    else if (request.HttpMethod == "PUT" && request.Url.AbsolutePath.EndsWith("/"))
        Directory.CreateDirectory(path);
    else if (request.HttpMethod == "PUT" || request.HttpMethod == "POST")
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using (FileStream file = new FileStream(path, request.HttpMethod == "PUT" ? FileMode.Create : FileMode.Append))
            request.InputStream.CopyTo(file);
    }
    else
        status = 405;
    if (status == 200 && request.HttpMethod == "GET" && File.Exists(path))
        answer = File.ReadAllBytes(path);
    Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
    context.Response.StatusCode = status;
    context.Response.OutputStream.Write(answer);
    context.Response.Close();
}
