/*
 * Runs game code against a local HttpListener on a free loopback port. The constructor points the
 * game at it and rebuilds the scene. A background thread hands each request to Answer on the
 * thread pool, and Answer records every body in arrival order. Tests shape the replies through the
 * gate, timeouts and reply fields before acting. Dispose releases any held request and closes the
 * listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoreTests : IDisposable
{
    // A tiny server: holds the first request until gate is set, answers the first `timeouts` with 408.
    readonly HttpListener http = new HttpListener();
    /// <summary>
    /// Starts signalled, so requests pass through unless a test calls Reset; only the first request
    /// ever waits on it.
    /// </summary>
    readonly ManualResetEventSlim gate = new ManualResetEventSlim(true);
    readonly List<string> bodies = new List<string>();
    int timeouts;
    string reply = "{\"status\":\"success\",\"data\":{}}";

    public CoreTests()
    {
        // Binding port 0 lets the OS choose a free port; the probe is stopped so HttpListener can
        // take that number.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        http.Prefixes.Add(url);
        http.Start();
        _ENV.setServer(url);
        Host.Reset();
        GameScene.Build();
        User.me = null;
        // GetContext throws once Dispose closes the listener, and that is what lets this loop
        // return.
        new Thread(() => { while (true) { try { var c = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); } catch { return; } } }) { IsBackground = true }.Start();
    }

    void Answer(HttpListenerContext c)
    {
        try
        {
            int n;
            // n is this request's 1-based position, taken inside the lock so two concurrent
            // requests never get the same number.
            lock (bodies) { bodies.Add(new StreamReader(c.Request.InputStream).ReadToEnd()); n = bodies.Count; }
            if (n == 1) gate.Wait();
            if (n <= timeouts) c.Response.StatusCode = 408;
            else using (var w = new StreamWriter(c.Response.OutputStream)) w.Write(reply);
            c.Response.Close();
        }
        catch { }   // the client went away or the listener was closed (test over)
    }

    public void Dispose() { gate.Set(); http.Close(); User.me = null; }

    [Fact]
    public void TruckConsumptionAndNextControl()
    {
        _ENV.metric = false;
        Assert.Equal(5.67f.ToString("N2") + " " + labels.consUnit, Store.Truck.getConsumtion(30, 0.5f, 0));
        _ENV.metric = true;
        Assert.Equal("41.5 " + labels.consUnit, Store.Truck.getConsumtion(30, 0.5f, 0));

        _GLOBAL.setTime("1000");
        // At time 1000, a control at 91000 is 90000 ahead and is expected as 2 days; after the
        // 3000 frame below, 4601 is 601 ahead of 4000 and is expected as 11 minutes.
        Assert.Equal("2 " + labels.days, Store.Truck.getNextControl(91000));
        Host.Frame(3000f);   // the server clock runs on with the game clock
        Assert.Equal("11 " + labels.minutes, Store.Truck.getNextControl(4601));
    }

    [Fact]
    public void SecondTapWhileRequestRunsSendsNothing()
    {
        gate.Reset();
        var s = GameScene.Screen<selectCompanyName>();
        s.name.text = "Northwind";
        s.checkCompanyName();
        var first = (WWW)typeof(selectCompanyName).GetField("response", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
        s.checkCompanyName();
        Thread.Sleep(300);
        Assert.Single(bodies);

        // the screen never releases its key: the block ends with its request
        gate.Set();
        Assert.True(SpinWait.SpinUntil(() => first.isDone, 5000));
        s.checkCompanyName();
        Assert.True(SpinWait.SpinUntil(() => bodies.Count == 2, 5000));
    }

    [Fact]
    public void WeeklyTaxResentOnHttpError()
    {
        // The first tax request gets 408 and the second gets this reply, so two identical bodies
        // show that the screen resent the same form after the error.
        timeouts = 1;
        reply = "{\"status\":\"success\",\"data\":{\"next_tax\":91000,\"tax\":1000,\"paid\":0}}";
        User.me = new Store.UserDB { RUNNING_ID = 7, RUNNING_TOKEN = "t7" };
        User.company = new Store.Company();
        _GLOBAL.setTime("1000");
        var t = GameScene.Screen<accountancy_tax>();

        t.getTax();
        Assert.True(Host.RunUntil(() => t.tax_amount.text != ""));
        Assert.Equal(new[] { "user_id=7&token=t7", "user_id=7&token=t7" }, bodies);
        Assert.Equal("2 " + labels.days, t.next_tax.text);
        Assert.Equal(1000.ToString("N0") + " " + labels.currency, t.tax_amount.text);
    }
}
