/*
 * Checks the update checker against HTTP traffic, and the feedback form. Each network test starts
 * a loopback TcpListener and makes it HttpClient.DefaultProxy, so the checker's request to its
 * fixed address arrives there as a proxy request with the absolute URL on its request line. Answer
 * accepts that one connection, returns the request line and replies with a version string. Dispose
 * puts back the proxy saved when the class was loaded, so tests that run later see the proxy they
 * started with.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using Xunit;

public class OnlineTests : Host
{
    /// <summary>
    /// Read once, before any test swaps the proxy, so that Dispose can restore it.
    /// </summary>
    static readonly IWebProxy systemProxy = HttpClient.DefaultProxy;
    GameObject button;
    TMP_Text version;

    // A local server that answers one GET, reached as the proxy of the address in the code.
    static async Task<string> Answer(TcpListener server, string body)
    {
        using TcpClient client = await server.AcceptTcpClientAsync();
        NetworkStream stream = client.GetStream();
        StreamReader reader = new StreamReader(stream);
        // A proxy receives the full URL on this line. The header lines that follow are read up to
        // the blank line and then dropped.
        string request = await reader.ReadLineAsync();
        while (await reader.ReadLineAsync() != "")
        {
        }
        // Content-Length is body.Length, which equals the byte count only for ASCII bodies such as
        // these version strings.
        await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
        return request;
    }

    UpdateChecker Checker(TcpListener proxy)
    {
        // The proxy address takes the listener's port, which the system chose when the listener
        // was started on port 0.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        button = Go("Update");
        version = Add<TMP_Text>(Go("Version"));
        return Add<UpdateChecker>(Go("Checker"), "updateButton", button, "versionText", version);
    }

    [Theory]
    [InlineData("2.0.0", true)]
    [InlineData("1.0.0", false)]
    public void TheUpdateButtonShowsOnlyForAnotherVersion(string served, bool shown)
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task<string> request = Answer(server, served);
        Checker(server);
        Engine.Run(0.04f);
        server.Stop();

        // The shown version is 1.0.0 in both cases, so the button appears only when the served
        // string differs from it.
        Assert.Equal("Version: 1.0.0", version.text);
        Assert.Equal("GET http://www.game-updates.example/downloads/windows/game-version.txt HTTP/1.1", request.Result);
        Assert.Equal(shown, button.activeSelf);
    }

    [Fact]
    public void NoServerKeepsTheButtonHiddenAndPrintsTheError()
    {
        // Started and stopped at once, the port is free but nothing listens on it, so the
        // connection is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        UpdateChecker checker = Checker(closed);
        Engine.Run(0.04f);
        Assert.False(button.activeSelf);
        Assert.Contains(log, m => m.Contains("refused"));

        // OpenWebsite's target is read from what it prints to Console.Out, which is captured here
        // and then restored.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        checker.OpenWebsite();
        Console.SetOut(console);
        Assert.Contains("https://www.game-updates.example", output.ToString());
    }

    [Fact]
    public void FeedbackThanksClearsTheFieldAndClosesThePanel()
    {
        GameObject panel = Go("Panel"), form = Go("Form");
        TMP_InputField input = Add<TMP_InputField>(Go("Input"), "text", "Great level");
        TMP_Text label = Add<TMP_Text>(Go("Label"));
        // The form is inactive while its fields are set, so the label gets "Submit" only when the
        // form is enabled.
        form.SetActive(false);
        FeedbackForm feedback = Add<FeedbackForm>(form, "feedbackPanel", panel, "input", input, "buttonText", label);
        form.SetActive(true);
        Assert.Equal("Submit", label.text);

        // Sending shows the thanks, empties the field and hides the panel. ClosePanel hides it
        // again after it is reopened.
        feedback.SendFeedback();
        Assert.Equal("Thank You!", label.text);
        Assert.Equal("", input.text);
        Assert.False(panel.activeSelf);

        panel.SetActive(true);
        feedback.ClosePanel();
        Assert.False(panel.activeSelf);
    }

    public override void Dispose()
    {
        // Restored before base.Dispose unhooks the log, so the next test starts on the saved
        // proxy.
        HttpClient.DefaultProxy = systemProxy;
        base.Dispose();
    }
}
