/*
 * Unit tests for single MonoBehaviour scripts, each built on its own object through Add and
 * advanced frame by frame with Host.Step. Add sets fields while the object is inactive and only
 * then activates it, so Awake and OnEnable see the configured values; Set reaches non-public
 * fields by reflection, and Steps runs several frames of one length. The constructor resets the
 * host before every test, since xUnit creates a new instance per test, so objects and input do not
 * carry from one test into the next.
 */
using System;
using System.Reflection;
using elrirel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small scripts, each on a new object, driven frame by frame.
public class SmallBehaviourTests
{
    public SmallBehaviourTests() => Host.Reset();

    // Adds the script to a new inactive object, sets its fields as the scene would, then activates it.
    static T Add<T>(Action<T> set = null, string name = "Thing") where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Only non-public instance fields are found; a wrong name makes GetField return null and
    /// SetValue throw a NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

    /// <summary>
    /// Runs n frames of dt seconds each, so Steps(5) with the default covers half a second.
    /// </summary>
    static void Steps(int n, float dt = 0.1f) { for (int i = 0; i < n; i++) Host.Step(dt); }

    [Fact]
    public void SkyboxIsSetOnAwakeAndTurnsWithTime()
    {
        Material sky = new Material(null);
        // The skybox is assigned as soon as the object activates; two half-second steps at 10
        // degrees a second give a _Rotation of 10.
        Add<SkyboxManager>(s => { s.Skybox = sky; s.RotationPerSecond = 10f; });
        Assert.Same(sky, RenderSettings.skybox);
        Assert.Equal(0f, sky.GetFloat("_Rotation"));
        Steps(2, 0.5f);
        Assert.Equal(10f, sky.GetFloat("_Rotation"), 3);
    }

    [Fact]
    public void SoundOnEnablePlaysTheSourceFoundTheFirstTime()
    {
        // Only an object named OnEnableSound is found; after renaming it and adding a second one,
        // re-enabling leaves the second silent, so the first lookup's result is reused.
        AudioSource first = new GameObject("OnEnableSound").AddComponent<AudioSource>();
        SoundOnEnable s = Add<SoundOnEnable>();
        Assert.True(first.isPlaying);
        first.gameObject.name = "Old";
        AudioSource second = new GameObject("OnEnableSound").AddComponent<AudioSource>();
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        Assert.False(second.isPlaying);
    }

    [Fact]
    public void CameraControllerHidesItsObjectOnTheFirstFrame()
    {
        CameraController c = Add<CameraController>();
        Assert.True(c.gameObject.activeSelf);
        // The object is still active after activation and is hidden during the first frame step.
        Host.Step(0.1f);
        Assert.False(c.gameObject.activeSelf);
    }

    [Fact]
    public void RotationSpinsAboutZ_ZeroDirectionCountsAsClockwise()
    {
        RotationAnimation zero = Add<RotationAnimation>(r => r.rotationSpeed = 90);
        RotationAnimation back = Add<RotationAnimation>(r => { r.rotationSpeed = 90; r.direction = -1; });
        // Five 0.1 s steps at 90 degrees a second turn 45 degrees; the default direction of 0
        // gives +45, while -1 gives -45, read back as 315.
        Steps(5);
        Assert.Equal(45f, zero.transform.eulerAngles.z, 2);
        Assert.Equal(315f, back.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void FloatingRockPushesUpWhenSunkAndCarriesWhatTouchesIt()
    {
        FloatingRock rock = Add<FloatingRock>(r => r.transform.position = new Vector3(0, 5, 0));
        // At height 5 the body gets no velocity; lowering it one unit gives bounceAmount 1 and an
        // upward velocity of 1.
        Host.Step(0.1f);
        Assert.Equal(Vector3.zero, rock.rb.velocity);
        rock.transform.position = new Vector3(0, 4, 0);
        Host.Step(0.1f);
        Assert.Equal(1f, rock.bounceAmount, 3);
        Assert.Equal(1f, rock.rb.velocity.y, 3);

        Collider rider = new GameObject("Rider").AddComponent<BoxCollider>();
        // SendMessage calls the trigger handlers directly: a touching collider is parented to the
        // rock and the mass goes from 1 to 2, and exit reverses both.
        rock.SendMessage("OnTriggerEnter", rider);
        Assert.Same(rock.transform, rider.transform.parent);
        Assert.Equal(2f, rock.rb.mass);
        rock.SendMessage("OnTriggerExit", rider);
        Assert.Null(rider.transform.parent);
        Assert.Equal(1f, rock.rb.mass);
    }

    [Fact]
    public void MoveDemoScrollsWithinItsLimits()
    {
        MoveDemo m = Add<MoveDemo>(d => { d._scrollSpeed = 2f; d.transform.position = new Vector3(0, 1, 0); });
        // With _scrollSpeed 2 from y = 1, three forward steps end at -1 while one reverse step
        // then climbs 2 to reach 1, so forward scrolling stops at -1; at 298 that same reverse
        // step leaves y unchanged, an upper stop.
        Input.SetAxis("Mouse ScrollWheel", 1f);
        Steps(3);
        Assert.Equal(-1f, m.transform.position.y, 3);
        Input.SetAxis("Mouse ScrollWheel", -1f);
        Host.Step(0.1f);
        Assert.Equal(1f, m.transform.position.y, 3);
        m.transform.position = new Vector3(0, 298, 0);
        Host.Step(0.1f);
        Assert.Equal(298f, m.transform.position.y, 3);
    }

    [Fact]
    public void WheelSpinsFromTheArrowsAndSetsAClampedMotionAmount()
    {
        Renderer shown = new GameObject("Blur").AddComponent<Renderer>();
        ExampleWheelController w = Add<ExampleWheelController>(c =>
        {
            c.gameObject.AddComponent<Rigidbody>();
            c.acceleration = 300f;
            c.motionVectorRenderer = shown;
        });
        float Amount(KeyCode key)
        {
            Input.Press(key);
            Host.Step(0.1f);
            return shown.material.GetFloat("_MotionAmount");
        }
        // Acceleration 300 over a 0.1 s step sets angular velocity x to -30 and a motion amount of
        // 0.25 with the up arrow; one down press brings the amount back to 0 and a second to
        // -0.25.
        Assert.Equal(0.25f, Amount(KeyCode.UpArrow), 3);
        Assert.Equal(-30f, w.GetComponent<Rigidbody>().angularVelocity.x, 3);
        Assert.Equal(0f, Amount(KeyCode.DownArrow), 3);
        Assert.Equal(-0.25f, Amount(KeyCode.DownArrow), 3);
    }

    [Fact]
    public void HoverAndEmoteShowAndHideTheirTarget()
    {
        GameObject tip = new GameObject("Tip");
        MouseOverTrigger m = Add<MouseOverTrigger>(t => t.targetObject = tip);
        // A new GameObject starts active, so this first step is what hides the tip; pointer enter
        // and exit then show and hide it.
        Host.Step(0.1f);
        Assert.False(tip.activeSelf);
        m.OnPointerEnter(null);
        Assert.True(tip.activeSelf);
        m.OnPointerExit(null);
        Assert.False(tip.activeSelf);

        // The same tip object serves as the emote, shown and hidden by direct calls.
        PlayerDialogManager p = Add<PlayerDialogManager>(d => d.Emote = tip);
        p.ShowEmote();
        Assert.True(tip.activeSelf);
        p.HideEmote();
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void FillRestartsFromZeroOnEnableAndRisesToItsAuthoredAmount()
    {
        Image fill = null;
        FillImageAnim anim = Add<FillImageAnim>(a =>
        {
            fill = new GameObject("Fill").AddComponent<Image>();
            fill.transform.SetParent(a.transform);
            fill.fillAmount = 0.5f;
        });
        // The fill amount set before activation, 0.5, becomes the target; enabling resets the
        // image to 0 and the first step leaves it there.
        Assert.Equal(0f, fill.fillAmount);
        Host.Step(0.1f);
        Assert.Equal(0f, fill.fillAmount);
        // Forty steps, four seconds, bring it to between 0.5 and 0.52; disabling and enabling
        // again starts over from 0 and reaches the same target, so the target survives the reset.
        Steps(40);
        Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
        anim.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
        Assert.Equal(0f, fill.fillAmount);
        Steps(40);
        Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
    }

    [Fact]
    public void DropdownSampleShowsBothChoicesOrAsksForOne()
    {
        TextMeshProUGUI text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = new GameObject("A").AddComponent<TMP_Dropdown>();
        TMP_Dropdown placeholder = new GameObject("B").AddComponent<TMP_Dropdown>();
        DropdownSample d = Add<DropdownSample>(s =>
        {
            Set(s, "text", text);
            Set(s, "dropdownWithoutPlaceholder", plain);
            Set(s, "dropdownWithPlaceholder", placeholder);
        });
        // With plain at 2 and placeholder at its default 0 the text lists both values; a
        // placeholder value of -1, no selection, gives the error instead.
        plain.value = 2;
        d.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", text.text);
        placeholder.value = -1;
        d.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
