/*
 * xUnit checks of the circuit pieces, each running a fresh Play that the using declaration
 * disposes when the test ends. A test either loads a numbered level and drives it through Run
 * commands such as click, hold, release and wait, or builds a small scene through Scenes inside
 * play.Scene and then advances time with Frames or Wait. Private fields are read through
 * Play.Field, and children are found by enumerating a Transform. Results are read back from the
 * state that the stub materials, animators and line renderers keep.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 8: signals, gates, switches, button, slide switch, jumper, capacitor, indicators, waves.</summary>
public class CircuitTests
{
    [Fact]
    public void GateOutputFollowsItsInputsOneFrameLateAndReachesTheNextInput()
    {
        using var play = new Play();
        OutputPiece a = null, b = null;
        LogicGate gate = null;
        InputPiece next = null;
        play.Scene(() =>
        {
            a = Scenes.Out(Scenes.Make("A"));
            b = Scenes.Out(Scenes.Make("B"));
            OutputPiece output = Scenes.Gate("AndGate", LogicGateType.AND, a, b);
            gate = output.transform.parent.GetComponent<LogicGate>();
            next = Scenes.In(Scenes.Make("Next"), output);
        });
        // Three frames settle the newly built scene; with both sources low, the AND output must be
        // low.
        play.Frames(3);
        Assert.False(gate._output_1_Script._outputState);

        a._outputState = b._outputState = true;
        int frame = 0;
        // Steps one frame at a time until the gate has seen both sources high, failing once five
        // frames have passed; the output must stay low on every one of those frames, so it never
        // leads its inputs.
        while (!(gate.input1 && gate.input2))
        {
            play.Frames(1);
            frame++;
            Assert.True(frame < 5);
            Assert.False(gate._output_1_Script._outputState);
        }
        // One more frame turns the output high, and the frame after that the next piece's input
        // sees it, so each hop costs one frame.
        play.Frames(1);
        Assert.True(gate._output_1_Script._outputState);
        play.Frames(1);
        Assert.True(next._inputState);
    }

    [Fact]
    public void GateTruthTablesForOneToFourInputs()
    {
        using var play = new Play();
        LogicGate gate = null;
        // One gate is reused for every case; the test sets its fields directly and calls
        // GetOutput, so no frames run.
        play.Scene(() => gate = Scenes.Make("Gate").AddComponent<LogicGate>());
        var counts = new[] { LogicGateInputsCount.One_Input, LogicGateInputsCount.Two_Inputs, LogicGateInputsCount.Three_Inputs, LogicGateInputsCount.Four_Inputs };
        foreach (LogicGateType type in System.Enum.GetValues(typeof(LogicGateType)))
        {
            for (int n = 1; n <= 4; n++)
            {
                for (int bits = 0; bits < 16; bits++)
                {
                    // Bit i of bits drives input i+1: bits = 5 gives true, false, true, false.
                    bool[] inputs = Enumerable.Range(0, 4).Select(i => (bits >> i & 1) == 1).ToArray();
                    gate.gateType = type;
                    gate.gateInputsCount = counts[n - 1];
                    (gate.input1, gate.input2, gate.input3, gate.input4) = (inputs[0], inputs[1], inputs[2], inputs[3]);
                    // Only the first n inputs count, so with n = 2 and bits = 5 the AND case sees
                    // true, false and expects false.
                    bool[] used = inputs.Take(n).ToArray();
                    bool odd = used.Count(x => x) % 2 == 1;
                    // With a single input, only NOT gives anything but false, and then it is the
                    // inverse of input1. For two or more inputs XOR is odd parity, so three high
                    // inputs give XOR true and XNOR false.
                    bool expected = n == 1 ? type == LogicGateType.NOT && !inputs[0] : type switch
                    {
                        LogicGateType.AND => used.All(x => x),
                        LogicGateType.OR => used.Any(x => x),
                        LogicGateType.NAND => !used.All(x => x),
                        LogicGateType.NOR => !used.Any(x => x),
                        LogicGateType.XOR => odd,
                        LogicGateType.XNOR => !odd,
                        _ => false,
                    };
                    Assert.True(expected == gate.GetOutput(), type + " with " + n + " inputs " + string.Join(",", used));
                }
            }
        }
    }

    [Fact]
    public void TogglesFlipOnClickAndPassTheirInputOnlyWhileOn()
    {
        using var play = new Play().Level(1);
        // The material and the Lever child are taken once and read again after each click, so
        // every assertion sees the state the scripts left.
        Material material = Play.Field<Material>(play.Get<Switch_ON_OFF>("Switch1"), "switchMaterial");
        Transform lever = play.Find("Switch1").transform.Cast<Transform>().First(t => t.name == "Lever");

        Transform twoStatesLever = play.Find("TwoStatesSwitch").transform.Cast<Transform>().First(t => t.name == "Lever");

        // Each click is followed by 0.1 s of play before anything is read; the first click on
        // TwoStatesSwitch puts its lever at -45 degrees and leaves it low.
        play.Run("click TwoStatesSwitch", "wait 0.1");
        Assert.Equal(-45f, twoStatesLever.localRotation.eulerAngles.x);
        Assert.False(play.High("TwoStatesSwitch"));

        // Switching Switch1 on puts its lever at -72 degrees, shows the on texture and plays the
        // Switch sound, yet Switch1 stays low while TwoStatesSwitch is low.
        play.Run("click Switch1Button", "wait 0.1");
        Assert.Equal(-72f, lever.localRotation.eulerAngles.x);
        Assert.Equal("switchOnTexture", material.mainTexture.name);
        Assert.True(play.Playing("Switch"));
        Assert.False(play.High("Switch1"));

        // A second click takes TwoStatesSwitch to -125 degrees and high, and only now is Switch1
        // high.
        play.Run("click TwoStatesSwitch", "wait 0.1");
        Assert.Equal(-125f, twoStatesLever.localRotation.eulerAngles.x);
        Assert.True(play.High("Switch1"));

        // Switching Switch1 off gives -107 degrees and the off texture, and Switch1 drops low even
        // though TwoStatesSwitch is still high.
        play.Run("click Switch1Button", "wait 0.1");
        Assert.Equal(-107f, lever.localRotation.eulerAngles.x);
        Assert.Equal("switchOffTexture", material.mainTexture.name);
        Assert.True(play.High("TwoStatesSwitch"));
        Assert.False(play.High("Switch1"));
    }

    [Fact]
    public void PushButtonPassesItsInputOnlyWhileHeld()
    {
        using var play = new Play().Level(3);
        PushButton button = play.Get<PushButton>("PushButton");
        Material material = Play.Field<Material>(button, "switchMaterial");
        // The slide switch is clicked first; while PushButton is held it is high, its material's
        // red channel is 1 and the animator's isPressed bool is set.
        play.Run("click SlideSwitch", "hold PushButton", "wait 0.1");
        Assert.True(play.High("PushButton"));
        Assert.Equal(1f, material.color.r);
        Assert.True(play.Get<Animator>("PushButton").GetBool("isPressed"));

        // Releasing drops it low, sets the red channel to 0.5 and clears isPressed.
        play.Run("release");
        Assert.False(play.High("PushButton"));
        Assert.Equal(0.5f, material.color.r);
        Assert.False(play.Get<Animator>("PushButton").GetBool("isPressed"));
    }

    [Fact]
    public void SlideSwitchRoutesItsInputToOneOutputAndSwapsAtOnce()
    {
        using var play = new Play().Level(3);
        // Before any click, Output2 carries the signal and Output1 is low.
        Assert.False(play.High("SlideSwitch", "Output1"));
        Assert.True(play.High("SlideSwitch", "Output2"));

        // No wait follows the click, so the swap must happen within the click itself; the
        // animator's slideSwitchState bool follows it.
        play.Run("click SlideSwitch");
        Assert.True(play.High("SlideSwitch", "Output1"));
        Assert.False(play.High("SlideSwitch", "Output2"));
        Assert.True(play.Get<Animator>("SlideSwitch").GetBool("slideSwitchState"));

        // Calling Interact directly swaps back the same way, again with no frames in between.
        play.Get<SlideSwitch>("SlideSwitch").Interact();
        Assert.False(play.High("SlideSwitch", "Output1"));
        Assert.True(play.High("SlideSwitch", "Output2"));
    }

    [Fact]
    public void JumperPassesItsInputUntilCutThenStaysLow()
    {
        using var play = new Play().Level(2);
        Assert.True(play.Shown("NormalJumper"));
        // Cutting the jumper clears its state and swaps the NormalJumper model for CutJumper.
        play.Run("click JumperCollider");
        Assert.False(play.Get<JumperComponent>("Jumper")._jumperState);
        Assert.False(play.Shown("NormalJumper"));
        Assert.True(play.Shown("CutJumper"));

        // After 0.2 s the XorGate is high, yet the cut jumper stays low and LedBlue1 stays off.
        play.Run("click Switch1", "wait 0.2");
        Assert.True(play.High("XorGate"));
        Assert.False(play.High("Jumper"));
        Assert.False(play.Get<LED>("LedBlue1")._ledState);
    }

    [Fact]
    public void CapacitorChargesAndDischargesOneStepPerDelay()
    {
        using var play = new Play().Level(3);
        Capacitor capacitor = play.Get<Capacitor>("Capacitor");
        Material material = Play.Field<Material>(capacitor, "_material");
        // Charge reads the private _capacitorCharge field afresh on each call.
        int Charge() => Play.Field<int>(capacitor, "_capacitorCharge");

        // At 0.45 s into the hold the capacitor is still empty and low. At 0.55 s the first step
        // has landed, so it is high and shows the charge 1 texture.
        play.Run("click SlideSwitch", "hold PushButton", "wait 0.45");
        Assert.Equal(0, Charge());
        Assert.False(play.High("Capacitor"));
        play.Wait(0.1f);
        Assert.Equal(1, Charge());
        Assert.Equal("capacitorCharge1", material.mainTexture.name);
        Assert.True(play.High("Capacitor"));
        // In the next second two more steps land, reaching 3; a further second leaves it at 3, so
        // 3 is the top for this capacitor.
        play.Wait(1f);
        Assert.Equal(3, Charge());
        Assert.Equal("capacitorCharge3", material.mainTexture.name);
        play.Wait(1f);
        Assert.Equal(3, Charge());

        // Discharging loses one step in 1.1 s (3 to 2) and the last two in the next 2.1 s, after
        // which the output is low again.
        play.Run("release", "wait 1.1");
        Assert.Equal(2, Charge());
        Assert.Equal("capacitorCharge2", material.mainTexture.name);
        play.Wait(2.1f);
        Assert.Equal(0, Charge());
        Assert.Equal("capacitorCharge0", material.mainTexture.name);
        Assert.False(play.High("Capacitor"));
    }

    [Fact]
    public void CapacitorChargeCutShortResumesFromItsLevel()
    {
        using var play = new Play();
        OutputPiece source = null;
        Capacitor capacitor = null;
        play.Scene(() =>
        {
            source = Scenes.Out(Scenes.Make("Source"));
            GameObject go = Scenes.Make("Capacitor");
            // There are six textures, charge0 to charge5, one for each charge level from 0 to 5.
            var textures = Enumerable.Range(0, 6).Select(i => (Texture)new Texture2D(1, 1) { name = "charge" + i }).ToList();
            capacitor = Scenes.Add<Capacitor>(go, "_material", new Material("m"), "_textures", textures, "_inputScript", Scenes.In(go, source),
                "_outputScript", Scenes.Out(go), "_chargeDelay", 0.5f, "_dischargeDelay", 1f, "_capType", Capacitor.CapacitorType.five_seconds);
        });
        int Charge() => Play.Field<int>(capacitor, "_capacitorCharge");

        // While charging with _chargeDelay 0.5, 1.2 s fits two steps (0 to 2). While discharging
        // with _dischargeDelay 1, 1.1 s fits one step (2 to 1).
        source._outputState = true;
        play.Wait(1.2f);
        Assert.Equal(2, Charge());
        source._outputState = false;
        play.Wait(1.1f);
        Assert.Equal(1, Charge());
        // Charging again carries on from 1, not from 0: 1.2 s more gives 3.
        source._outputState = true;
        play.Wait(1.2f);
        Assert.Equal(3, Charge());
        // Two more seconds would fit four steps, but the charge stops at 5 and shows the charge5
        // texture.
        play.Wait(2f);
        Assert.Equal(5, Charge());
        Assert.Equal("charge5", Play.Field<Material>(capacitor, "_material").mainTexture.name);
    }

    [Fact]
    public void IndicatorsFollowTheirInput()
    {
        using var play = new Play();
        OutputPiece source = null;
        LED led = null;
        play.Scene(() =>
        {
            // The LED, buzzer and segment all hang on one source; the scene also holds a Wire
            // following that source and a BypassWire whose source stays low.
            Scenes.AudioManagerObject("AudioManager");
            source = Scenes.Out(Scenes.Make("Source"));
            led = Scenes.Led("Led", 0f, source);
            GameObject buzzer = Scenes.Make("Buzzer");
            Scenes.Add<Buzzer>(buzzer, "_inputScript", Scenes.In(buzzer, source), "_outputScript", Scenes.Out(buzzer));
            GameObject segment = Scenes.Make("Segment");
            segment.AddComponent<MeshRenderer>();
            // The segment is red (1, 0, 0) when active and blue (0, 0, 1) when not.
            Scenes.Add<SegmentManager>(segment, "_inputScript", Scenes.In(segment, source), "_activatedColor", new Color(1f, 0f, 0f), "_deactivatedColor", new Color(0f, 0f, 1f));
            Scenes.Wire("Wire", source, false);
            Scenes.Wire("BypassWire", Scenes.Out(Scenes.Make("Off")), true);
        });
        Material ledMaterial = Play.Field<Material>(led, "ledMaterial");
        // With every source low, the BypassWire's first child is already shown while the Wire's is
        // hidden.
        Assert.True(play.Find("BypassWire").transform.Cast<Transform>().First().gameObject.activeSelf);
        Assert.False(play.Find("Wire").transform.Cast<Transform>().First().gameObject.activeSelf);

        // Three frames let the high source reach every indicator. The LED is lit with _EMISSION
        // and its Light child, and its own output is high. The buzzer plays, the segment is red
        // and the wire's child is shown.
        source._outputState = true;
        play.Frames(3);
        Assert.True(led._ledState && ledMaterial.IsKeywordEnabled("_EMISSION"));
        Assert.True(play.Find("Led").transform.Cast<Transform>().First(t => t.name == "Light").gameObject.activeSelf);
        Assert.True(play.High("Led"));
        Assert.True(play.Playing("Buzzer"));
        Assert.Equal(1f, play.Get<Renderer>("Segment").material.color.r);
        Assert.True(play.Get<SegmentManager>("Segment")._segmentState);
        Assert.True(play.Find("Wire").transform.Cast<Transform>().First().gameObject.activeSelf);

        // Going low reverses all of it, and the segment turns blue.
        source._outputState = false;
        play.Frames(3);
        Assert.False(led._ledState || ledMaterial.IsKeywordEnabled("_EMISSION"));
        Assert.False(play.Playing("Buzzer"));
        Assert.Equal(1f, play.Get<Renderer>("Segment").material.color.b);
        Assert.False(play.Find("Wire").transform.Cast<Transform>().First().gameObject.activeSelf);

        source._outputState = true;
        play.Frames(3);
        // Deactivating the buzzer's object stops its sound even while its input is high.
        play.Find("Buzzer").SetActive(false);
        Assert.False(play.Playing("Buzzer"));
    }

    [Fact]
    public void WaveTracesHoldTheirShapeOverTheScreenAndMove()
    {
        using var play = new Play();
        play.Scene(() =>
        {
            GameObject screen = Scenes.Make("Screen");
            // The screen sits at (1, 2, 3), and each generated trace has amplitude 0.8.
            screen.transform.position = new Vector3(1f, 2f, 3f);
            foreach (WaveGenerator.WaveType type in new[] { WaveGenerator.WaveType.Sine, WaveGenerator.WaveType.Square, WaveGenerator.WaveType.Triangle })
            {
                GameObject wave = Scenes.Make(type.ToString());
                wave.AddComponent<LineRenderer>();
                Scenes.Add<WaveGenerator>(wave, "_planeScreen", screen, "waveType", type, "amplitude", 0.8f);
            }
            GameObject square = Scenes.Make("SquareRenderer");
            square.AddComponent<LineRenderer>();
            square.AddComponent<WaveRenderer>().frequency = 2f;
            // This last renderer keeps its default settings.
            Scenes.Make("DefaultRenderer").AddComponent<LineRenderer>().gameObject.AddComponent<WaveRenderer>();
        });
        play.Frames(1);
        LineRenderer sine = play.Get<LineRenderer>("Sine");
        // The sine trace has 100 points spread over x from -4 to 6, which is 5 units either side
        // of the screen's x of 1. They sit at z 2.99, 0.01 short of the screen's z.
        Assert.Equal(100, sine.positionCount);
        Assert.Equal(-4f, sine.GetPosition(0).x, 3);
        Assert.Equal(6f, sine.GetPosition(99).x, 3);
        Assert.Equal(2.99f, sine.GetPosition(0).z, 3);
        for (int i = 0; i < 100; i++)
        {
            // Point i sits at phase 2π·i/99 plus twice the time, so the 100 points cover one full
            // cycle that shifts as time passes; y is measured from the screen's y of 2.
            float phase = 2 * Mathf.PI * (i / 99f) + Time.time * 2f;
            Assert.Equal(2f + 0.8f * Mathf.Sin(phase), sine.GetPosition(i).y, 3);
            // The square trace is +0.8 where the sine is positive and -0.8 elsewhere.
            Assert.Equal(2f + (Mathf.Sin(phase) > 0 ? 0.8f : -0.8f), play.Get<LineRenderer>("Square").GetPosition(i).y, 3);
            // The triangle maps phase/π through PingPong: phase π/2 gives 0.5 and so y 2, while
            // phase π gives 1 and so y 2.8.
            float triangle = (Mathf.PingPong(phase / Mathf.PI, 1f) * 2f - 1f) * 0.8f;
            Assert.Equal(2f + triangle, play.Get<LineRenderer>("Triangle").GetPosition(i).y, 3);
            // SquareRenderer, with frequency 2, has every point at a y of ±1.
            Assert.Equal(1f, System.Math.Abs(play.Get<LineRenderer>("SquareRenderer").GetPosition(i).y), 3);
        }
        LineRenderer oneCycle = play.Get<LineRenderer>("DefaultRenderer");
        // The default renderer's y changes exactly once between neighbouring points.
        Assert.Equal(1, Enumerable.Range(1, 99).Count(i => oneCycle.GetPosition(i).y != oneCycle.GetPosition(i - 1).y));
        // After 0.3 s, point 10 has moved, so the trace scrolls with time.
        float before = sine.GetPosition(10).y;
        play.Wait(0.3f);
        Assert.NotEqual(before, sine.GetPosition(10).y);
    }
}
