using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class FormTests : IDisposable
{
    readonly bridaza.Form1 form = new bridaza.Form1();
    readonly string inputs = Path.GetTempFileName();

    public FormTests()
    {
        // This value holds in every test unless the test writes the file again.
        File.WriteAllText(inputs, "0x05");
        Environment.SetEnvironmentVariable("BOARD_INPUTS", inputs);
        form.Show();
    }

    public void Dispose()
    {
        Module.CloseCOMPort();
        form.Dispose();
        File.Delete(inputs);
    }

    /// <summary>
    /// Searches nested controls too, and throws if no control has the name, since index 0 is taken
    /// unchecked.
    /// </summary>
    Control Find(string name) { return form.Controls.Find(name, true)[0]; }

    /// <summary>
    /// Calls PerformClick by reflection on whatever type the control is, so buttons and other
    /// clickable controls share one helper.
    /// </summary>
    void Click(string name) { Find(name).GetType().GetMethod("PerformClick").Invoke(Find(name), null); }

    /// <summary>
    /// Runs the private timer handler at once with a null sender, so tests need not wait for the
    /// timer's interval.
    /// </summary>
    void Tick()
    {
        typeof(bridaza.Form1).GetMethod("timerpaint_Tick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form, new object[] { null, EventArgs.Empty });
    }

    bool TimerRunning()
    {
        var timer = (Timer)typeof(bridaza.Form1).GetField("timerpaint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        return timer.Enabled;
    }

    // Line 0 first: "1" for a lit LED, "0" for a dark one.
    string Leds() { return string.Concat(Enumerable.Range(0, 8).Select(line => Find("Led" + line).BackColor == Color.Black ? "0" : "1")); }

    string Diag() { return Find("Diag").Text; }

    [Fact]
    public void Start_ShowsForm1WithItsTitle()
    {
        string title = null;
        EventHandler idle = null;
        // Main blocks in its message loop. This handler runs once the loop is idle, unhooks itself
        // so it runs only once, and closes the newest open form so that Main can return.
        idle = (sender, e) =>
        {
            Application.Idle -= idle;
            Form started = Application.OpenForms[Application.OpenForms.Count - 1];
            title = started.Text;
            started.Close();
        };
        Application.Idle += idle;
        Assert.Equal(0, Module.Main());
        Assert.Equal("Renravo IO Example", title);
    }

    [Fact]
    public void OpenPort_ThenClosePort_RunsAndStopsTheTimer_AndOpensAgain()
    {
        Click("OpenPort");
        Assert.Equal("COM1 is open", Diag());
        Assert.True(TimerRunning());
        Tick();
        Assert.Equal("10100000", Leds());

        Click("ClosePort");
        Assert.Equal("COM1 is closed", Diag());
        Assert.False(TimerRunning());

        Click("OpenPort");
        Assert.Equal("COM1 is open", Diag());
        Assert.True(TimerRunning());
    }

    [Fact]
    public void SecondOpenPort_LeavesThePortOpenAndTheBoardAnswering()
    {
        Click("OpenPort");
        Click("OpenPort");
        Click("Outp1");
        Click("Led1");
        Tick();
        Assert.Equal("COM1 is open", Diag());
        Assert.Equal("11100000", Leds());
    }

    [Fact]
    public unsafe void OpenPort_WhileCom1IsHeldElsewhere_SaysItCannotBeOpened()
    {
        fixed (byte* name = Encoding.ASCII.GetBytes("COM1\0"))
        {
            // Holds COM1 with share mode 0, so the form's own attempt to open the port must fail.
            void* other = Module.CreateFileA((sbyte*)name, 0xC0000000, 0, null, 3, 0, null);
            try
            {
                Click("OpenPort");
                Assert.Equal("COM1 cannot be opened", Diag());
                Assert.False(TimerRunning());
            }
            finally
            {
                Module.CloseHandle(other);
            }
        }
    }

    [Fact]
    public void Led0_TogglesItsOutput_AndInputShowsTheBoardAgain()
    {
        Click("OpenPort");
        Click("Outp0");
        Tick();
        Assert.Equal("00100000", Leds());
        Click("Led0");
        Tick();
        Assert.Equal("10100000", Leds());
        Click("Led0");
        Tick();
        Assert.Equal("00100000", Leds());
        Click("Inp0");
        Tick();
        Assert.Equal("10100000", Leds());
    }

    [Fact]
    public void Tick_PollsTheBoardOnlyWithAuto()
    {
        Click("OpenPort");
        Click("Outp3");
        File.WriteAllText(inputs, "0x0A");
        // Without Auto, the tick keeps the earlier reading even though the file now holds 0x0A.
        Tick();
        Assert.Equal("10100000", Leds());

        ((CheckBox)Find("Auto")).Checked = true;
        Tick();
        Assert.Equal("01000000", Leds());
    }

    [Fact]
    public void LedClick_AfterClosePort_LeavesTheLeds_AndDiagSaysTheExchangeFailed()
    {
        Click("OpenPort");
        Click("Outp1");
        Tick();
        Click("ClosePort");
        // The port is closed, so this click's exchange fails and the LEDs keep their last shown
        // state.
        Click("Led1");
        Tick();
        Assert.Equal("10100000", Leds());
        Assert.Equal("The exchange with the board failed", Diag());
    }
}
