/*
 * Drives the game through Host's text commands (click, down, up, drag, wait, pass, hit, set, show)
 * and checks scenes, PlayerPrefs and statics after each step. The constructor puts every writable
 * static of the engine, script and host assemblies back to its first-seen value, then calls
 * Host.Start, so each test begins in the garage. Run, Race and Lap chain commands in order. Tests
 * share these statics, the prefs and the loaded level, which is why they never run in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game driven as a player would, through the example's levels and commands.
public class GameTests
{
    /// <summary>
    /// Values are captured at the first construction, before any test has run. Later constructions
    /// reuse them, so every test restores the same start.
    /// </summary>
    static Dictionary<FieldInfo, object> initial;

    // A fresh start, as a new run of the game: every static of the engine, the scripts and the host as at load,
    // when each of their collections was empty.
    public GameTests()
    {
        // Open generic types are skipped because their static fields cannot be read. Consts and
        // readonly fields are left alone.
        if (initial == null)
            initial = new[] { typeof(Engine).Assembly, typeof(Track).Assembly, typeof(Host).Assembly }
                .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        // A captured collection is replaced by a new, empty instance of its runtime type, so items
        // added by one test never reach the next. Strings, arrays and other values are set back as
        // captured. A null value is not IEnumerable, so it is restored as null.
        foreach (var field in initial)
            field.Key.SetValue(null, field.Value is IEnumerable && !(field.Value is string) && !(field.Value is Array)
                ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
        // Start runs after the reset so it sees the fresh statics.
        Host.Start();
    }

    /// <summary>
    /// Each line goes to Host.Run in order. Their outputs, such as one error line per failure, are
    /// joined into a single string.
    /// </summary>
    static string Run(params string[] lines) { return string.Concat(lines.Select(Host.Run)); }
    /// <summary>
    /// GameObject.Find only sees active objects, so a hidden or missing label ends in a
    /// NullReferenceException here.
    /// </summary>
    static string Text(string label) { return GameObject.Find(label).GetComponent<tk2dTextMesh>().text; }
    static GameObject Find(string name) { return GameObject.Find(name); }
    static AudioSource Audio(string name) { return Find(name).GetComponent<AudioSource>(); }
    /// <summary>
    /// From the garage, the first click opens the race settings. The second click starts the race,
    /// and 0.1 s of waits lets the new level run.
    /// </summary>
    static void Race(params string[] settings)
    {
        Run("click PlayBtn");
        Run(settings);
        Run("click PlayBtn", "wait 0.1");
    }
    /// <summary>
    /// This is the mark order that counts as one lap. Skipping a mark puts the car back, as the
    /// checkpoint test shows.
    /// </summary>
    static void Lap(string car) { Run("pass " + car + " Mark1", "pass " + car + " Mark2", "pass " + car + " Mark3", "pass " + car + " Start"); }

    [Fact]
    public void Garage_steps_colour_and_model_and_turns_the_car()
    {
        // Up1Btn steps the colour and Up2Btn the model, so one of each from the start gives
        // car2_blue.
        Run("click Up1Btn", "click Up2Btn");
        Assert.Equal("car2_blue", Garage.selected_car.name);
        Run("click Dwn1Btn", "click Dwn1Btn", "click Up2Btn", "wait 2");
        Assert.Equal("car1_violet", Garage.selected_car.name);
        Transform car = Find("Garage").transform.FindChild("car");
        Assert.Single(Object.FindObjectsOfType<MoveCar>());
        // PlayerControl stays off in the garage, so the single car there is only turned.
        Assert.False(car.GetComponent<PlayerControl>().enabled);
        Assert.InRange(car.localEulerAngles.y, 9, 12);
    }

    [Fact]
    public void Garage_never_offers_a_priced_car()
    {
        // Going two models up and back down visits each model. No model makes the buy button
        // active or shows a price, and neither availability pref is set.
        foreach (string model in new[] { "Up2Btn", "Up2Btn", "Dwn2Btn", "Dwn2Btn" })
        {
            Run("click " + model);
            Assert.Equal("no active object named BayBtn\n", Run("click BayBtn"));
            Assert.Equal("", Text("CarPrise"));
        }
        Assert.Equal(0, PlayerPrefs.GetInt("car_must_evalible") + PlayerPrefs.GetInt("car_ar_evalible"));
    }

    [Fact]
    public void Play_in_the_garage_opens_the_race_settings()
    {
        Run("click PlayBtn");
        Assert.Equal("Levels", Application.loadedLevelName);
        Assert.Equal("2", Text("PlayersText"));
    }

    [Fact]
    public void Race_settings_set_track_players_laps_and_the_fee()
    {
        // The fee is 50. Balance starts at 0, so it reads -50 after the race is entered, going
        // below zero.
        Track.cur_prize_minus = 50;
        // Two Up1Btn clicks take players from 2 to 4. One Dwn2Btn click takes laps from 3 to 2.
        // Four players means three bot entries.
        Run("click PlayBtn", "click Lvl3Btn", "click Up1Btn", "click Up1Btn", "click Dwn2Btn");
        Assert.Equal("Level_3", Track.lvl_name);
        Assert.True(Find("Lvl3Btn").transform.GetChild(0).renderer.enabled);
        Assert.False(Find("Lvl1Btn").transform.GetChild(0).renderer.enabled);
        // A level button that is not chosen is tinted, with red at 0.7.
        Assert.Equal(0.7f, Find("Lvl1Btn").GetComponent<Renderer>().material.color.r);
        Assert.Equal("4", Text("PlayersText"));
        Assert.Equal("2", Text("LapsText"));
        Run("down PlayBtn");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(2, Track.loop_count);
        Assert.Equal(new[] { 1, 1, 1 }, Track.bots_type);
        Assert.Equal(-50, PlayerPrefs.GetInt("Balance"));
    }

    [Fact]
    public void Race_settings_keep_players_and_laps_in_bounds()
    {
        // Players stop at 2 and laps at 1. From 3 laps, three clicks down would reach 0 but stay
        // at 1.
        Run("click PlayBtn", "click Dwn1Btn", "click Dwn2Btn", "click Dwn2Btn", "click Dwn2Btn");
        Assert.Equal("2", Text("PlayersText"));
        Assert.Equal("1", Text("LapsText"));
        // Players are capped at 40 and laps at 100, even after 100 clicks up.
        for (int i = 0; i < 100; i++) Run("click Up1Btn", "click Up2Btn");
        Assert.Equal("40", Text("PlayersText"));
        Assert.Equal("100", Text("LapsText"));
    }

    [Fact]
    public void The_game_level_loads_the_chosen_track()
    {
        // The Game level then loads the chosen track, so after the wait the loaded level is
        // Level_2 rather than Game.
        Race("click Lvl2Btn");
        Assert.Equal("Level_2", Application.loadedLevelName);
        Assert.NotNull(Find("Start"));
    }

    [Fact]
    public void A_race_starts_with_the_garage_car_bots_music_and_a_count()
    {
        // The colour chosen in the garage carries into the race. One Up1Btn click in the settings
        // makes three players: the player and two bots.
        Run("click Up1Btn");
        Race("click Up1Btn");
        MoveCar player = Host.Car("0");
        Assert.Equal("car1_blue(Clone)", player.name);
        Assert.Equal(3, Object.FindObjectsOfType<MoveCar>().Length);
        Assert.Equal(player.rigidbody, Object.FindObjectOfType<CameraFollowCar>().target);
        Assert.Equal(new Vector3(10, 0, -5), Host.Car("1").transform.position);
        Assert.Equal(new Vector3(0, 0, 10), Host.Car("2").transform.position);
        Assert.StartsWith("Level_", Audio("Music").clip.name);
        Assert.True(Audio("Music").isPlaying);
        string[] seen = new string[16];
        // Sixteen half-second waits cover 8 s of the countdown. Bots are off up to i = 6 (3.6 s
        // with Race's 0.1) and on from i = 7 (4.1 s), when GO! has shown.
        for (int i = 0; i < 16; i++)
        {
            Run("wait 0.5");
            seen[i] = Text("CenterText");
            Assert.Equal(i >= 7, Host.Car("1").GetComponent<CarBotAI>().enabled);
        }
        Assert.Equal(new[] { "3", "2", "1", "GO!", "" }, seen.Distinct());
        Assert.True(player.GetComponent<PlayerControl>().enabled);
    }

    [Fact]
    public void Driving_sets_torque_brakes_steering_and_the_leader_penalty()
    {
        Race();
        // Together with Race's 0.1 s this makes 4.3 s, past the countdown, so full throttle gives
        // a torque of 50.
        Run("wait 4.2");
        MoveCar car = Host.Car("0");
        Assert.Equal(50, car.wheelBL.motorTorque);
        Run("down MoveBack", "wait 0.1");
        Assert.All(car.GetComponentsInChildren<WheelCollider>(), w => Assert.Equal(-50, w.motorTorque));
        Run("up MoveBack", "down MoveRight", "wait 0.5");
        // The front wheel turns 30 degrees at full right lock.
        Assert.Equal(30, car.wheelFR.transform.localEulerAngles.y, 2);
        foreach (WheelCollider w in car.GetComponentsInChildren<WheelCollider>()) w.rpm = 700; // as the physics would
        Run("up MoveRight", "wait 5.2");
        Assert.Equal(0, car.wheelBR.motorTorque);
        // The engine volume follows wheel rpm over 600: 700/600 ≈ 1.167.
        Assert.Equal(700f / 600, car.audio.volume, 3);
        Run("down MoveBack", "wait 0.1");
        // While the wheels spin, MoveBack brakes with torque 200 instead of reversing.
        Assert.Equal(200, car.wheelFL.brakeTorque);
    }

    [Fact]
    public void The_player_steers_with_buttons_and_reverses()
    {
        Race();
        MoveCar car = Host.Car("0");
        Assert.Equal(1, car.vertical_axis);
        Run("down MoveRight", "wait 0.1");
        // The axis moves toward the held side over time. After 0.1 s it lies between 0.25 and 0.4,
        // and it reaches 1 within 0.6 s.
        Assert.InRange(car.horizontal_axis, 0.25f, 0.4f);
        Run("wait 0.5");
        Assert.Equal(1, car.horizontal_axis);
        Run("up MoveRight", "wait 0.5");
        Assert.Equal(0, car.horizontal_axis);
        Run("down MoveLeft", "wait 0.1");
        Assert.InRange(car.horizontal_axis, -0.4f, -0.25f);
        Run("up MoveLeft", "wait 0.5");
        Assert.Equal(0, car.horizontal_axis);
        Run("down MoveBack");
        Assert.Equal(-1, car.vertical_axis);
        Run("up MoveBack");
        Assert.Equal(1, car.vertical_axis);
    }

    [Fact]
    public void The_player_steers_by_tilt_brakes_and_drives_by_keyboard_in_the_editor()
    {
        Race();
        MoveCar car = Host.Car("0");
        Run("set tilt 0.4", "wait 0.1");
        // Tilt is scaled by 1.5: 0.4 gives 0.6 and -0.4 gives -0.6.
        Assert.Equal(0.6f, car.horizontal_axis, 3);
        Run("set tilt -0.4", "wait 0.1");
        Assert.Equal(-0.6f, car.horizontal_axis, 3);
        Run("set tilt 0", "set space 1", "wait 0.1");
        Assert.Equal(1, car.breake_volume);
        // On the editor platform the keyboard axes are used as they are, replacing the buttons and
        // tilt.
        Run("set platform WindowsEditor", "set Vertical 0.5", "set Horizontal -0.3", "wait 0.1");
        Assert.Equal(0.5f, car.vertical_axis);
        Assert.Equal(-0.3f, car.horizontal_axis);
    }

    [Fact]
    public void The_wheel_turns_by_touch_up_to_90_degrees_and_springs_back()
    {
        Run("click CtrlBtn");
        Race();
        MoveCar car = Host.Car("0");
        // A drag of 60 turns the wheel 60 of its 90 degrees, so the axis is 60/90 ≈ 0.667.
        Run("drag MoveWheel 60", "wait 0.5");
        Assert.Equal(60f / 90, car.horizontal_axis, 3);
        // A drag of -120 goes past the limit. It is held at 90 degrees of z, and the axis stops at
        // -1.
        Run("up MoveWheel", "drag MoveWheel -120", "wait 0.1");
        Assert.Equal(90, Find("MoveWheel").transform.localEulerAngles.z, 2);
        Assert.Equal(-1, car.horizontal_axis, 3);
        Run("up MoveWheel", "wait 2");
        Assert.Equal(0, car.horizontal_axis, 2);
        float to_back = Find("MoveBack").transform.position.x - Find("MoveWheel").transform.position.x;
        // A drag that ends over MoveBack still lets the wheel spring back to 0 after release.
        Run("drag MoveWheel 60", "drag MoveWheel " + (to_back - 60), "up MoveWheel", "wait 2");
        Assert.Equal(0, car.horizontal_axis, 2);
    }

    [Fact]
    public void The_control_setting_is_kept_and_read_back_in_the_race()
    {
        Transform ctrl = Find("CtrlBtn").transform;
        // Each click flips the pref between 1 and 0 and moves the highlight. The third click
        // leaves wheel control on for the race.
        Run("click CtrlBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("control_by_wheel"));
        Assert.True(ctrl.FindChild("CtrlRulBtn").GetChild(0).renderer.enabled);
        Assert.False(ctrl.FindChild("CtrlArrBtn").GetChild(0).renderer.enabled);
        Run("click CtrlBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("control_by_wheel"));
        Assert.True(ctrl.FindChild("CtrlArrBtn").GetChild(0).renderer.enabled);
        Run("click CtrlBtn");
        Race();
        Assert.NotNull(Find("MoveWheel"));
        Assert.Null(Find("MoveLeft"));
        Assert.Null(Find("MoveRight"));
    }

    [Fact]
    public void Nitro_burns_a_charge_with_sound_slow_time_and_a_wide_view()
    {
        Race();
        // 16 s of racing fills the nitro charge.
        Run("wait 16");
        MoveCar car = Host.Car("0");
        Assert.InRange(Find("AzotOxiderBtn").GetComponent<SpriteRenderer>().color.a, 0.2f, 0.3f);
        Run("click AzotOxiderBtn", "wait 0.3");
        Assert.True(Audio("AzotOxiderBtn").isPlaying);
        // Nitro raises torque from 50 to 75 and slows time to 0.3. The speed reads 0 km/h because
        // nothing moves the car here.
        Assert.Equal(75, car.wheelBL.motorTorque);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Find("Camera").camera.fieldOfView > 60);
        Assert.Equal("0 km/h", Text("CurrentSpeed"));
        // After 6 s nitro has ended and time runs at full speed again.
        Run("wait 6");
        Assert.False(car.azot_oxider_open);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Nitro_without_a_full_charge_is_silent_and_goes_out()
    {
        Race();
        // Clicked at 4.3 s, before the charge is full, nitro makes no sound and is off within 0.1
        // s.
        Run("wait 4.2", "click AzotOxiderBtn");
        Assert.False(Audio("AzotOxiderBtn").isPlaying);
        Run("wait 0.1");
        Assert.False(Host.Car("0").azot_oxider_open);
    }

    [Fact]
    public void Checkpoints_count_laps_in_order_and_put_a_wrong_one_back()
    {
        Race();
        Assert.Equal("1/3", Text("CurrentLap"));
        // Mark3 right after Mark1 skips Mark2, so the car is put back at Mark1. Mark1 still
        // counts, so Mark2, Mark3 and Start complete the lap.
        Run("pass 0 Mark1", "pass 0 Mark3");
        Assert.Equal(Find("Mark1").transform.position, Host.Car("0").transform.position);
        Run("pass 0 Mark2", "pass 0 Mark3", "pass 0 Start");
        Assert.Equal("2/3", Text("CurrentLap"));
        Assert.Equal("1 th", Text("CurrentPlace"));
        Lap("0");
        Assert.Equal("3/3", Text("CurrentLap"));
        // The music changes on the last lap.
        Assert.Equal("Track 5", Audio("Music").clip.name);
    }

    [Fact]
    public void Bots_aim_at_the_next_mark_and_reverse_when_it_is_behind()
    {
        Race();
        Run("wait 4.3");
        MoveCar bot = Host.Car("1");
        Assert.Equal(1, bot.vertical_axis);
        // The steering axis is the sideways share of the way to the mark: a mark 10 left and 205
        // ahead gives -10/205.24 ≈ -0.049.
        Assert.Equal(-10 / Math.Sqrt(10 * 10 + 205 * 205), bot.horizontal_axis, 3);
        bot.transform.rotation = Quaternion.Euler(0, 180, 0); // as the physics would
        Run("wait 0.3");
        // With the mark behind, the bot reverses at full lock.
        Assert.Equal(-1, bot.vertical_axis);
        Assert.Equal(-1, bot.horizontal_axis);
    }

    [Fact]
    public void Finishing_first_wins_the_prize()
    {
        Track.cur_prize = 100;
        // Two Dwn2Btn clicks make the race one lap. The prize of 100 goes to a first-place finish,
        // and the car is braked with 200.
        Race("click Dwn2Btn", "click Dwn2Btn");
        Run("wait 4.2");
        Lap("0");
        Run("wait 0.1");
        Assert.Equal("You win! Stars: 3", Text("Game"));
        Assert.Equal(100, PlayerPrefs.GetInt("Balance"));
        Assert.Equal(200, Host.Car("0").wheelBL.brakeTorque);
    }

    [Fact]
    public void Finishing_behind_a_bot_loses()
    {
        Track.cur_prize = 100;
        Race("click Dwn2Btn", "click Dwn2Btn");
        Run("wait 4.2");
        // The bot finishing first puts the player second, with no prize.
        Lap("1");
        Lap("0");
        Run("wait 0.1");
        Assert.Equal("2 th", Text("CurrentPlace"));
        Assert.Equal("You lose", Text("Game"));
        Assert.Equal(0, PlayerPrefs.GetInt("Balance"));
    }

    [Fact]
    public void A_stuck_car_goes_back_to_its_last_mark()
    {
        Race();
        // At 3.1 s the unmoved bot is still at its spawn. By 9.1 s both cars, still standing, have
        // been put back to Vector3.zero.
        Run("wait 3");
        Assert.Equal(new Vector3(10, 0, -5), Host.Car("1").transform.position);
        Run("wait 6");
        Assert.Equal(Vector3.zero, Host.Car("1").transform.position);
        Assert.Equal(Vector3.zero, Host.Car("0").transform.position);
    }

    [Fact]
    public void Sparks_fly_from_the_second_collision_on()
    {
        Race();
        // The first hit makes no sparks. The second places them at the car.
        Run("hit 0");
        Assert.Null(Find("Sparks(Clone)"));
        Run("hit 0");
        Assert.Equal(Host.Car("0").transform.position, Find("Sparks(Clone)").transform.position);
    }

    [Fact]
    public void The_camera_follows_ahead_of_the_car_and_turns_slowly_when_it_stands()
    {
        Race();
        Transform cam = Find("Camera").transform;
        Vector3 car = Host.Car("0").transform.position;
        Run("wait 2");
        Vector3 behind = cam.position - car;
        // After 2 s the camera sits 4 up and 8 behind the car, about 9 to 12 degrees around it.
        Assert.Equal(4, behind.y, 2);
        Assert.Equal(8, Math.Sqrt(behind.x * behind.x + behind.z * behind.z), 2);
        Assert.InRange(Math.Atan2(-behind.x, -behind.z) * 180 / Math.PI, 9, 12);
        Host.Car("0").rigidbody.velocity = new Vector3(10, 0, 0); // as the physics would
        // Once the car moves along +x, the camera swings behind it and looks mostly along +x.
        Run("wait 3");
        Assert.True(cam.position.x < car.x);
        Assert.True(cam.forward.x > 0.9f);
    }

    [Fact]
    public void Menu_music_plays_and_is_kept_across_levels()
    {
        Run("wait 0.1");
        Assert.Equal("Track_menu", Audio("Music").clip.name);
        Run("click PlayBtn");
        Assert.True(Audio("Music").isPlaying);
        // Reload swaps the clip on the music object that was kept.
        Object.FindObjectOfType<MyMusic>().Reload("Level_3");
        Assert.Equal("Level_3", Audio("Music").clip.name);
    }

    [Fact]
    public void One_fps_counter_is_kept_across_levels()
    {
        Run("wait 0.6");
        // Substring(4) drops the "FPS=" prefix that the check further down expects, and parses the
        // number.
        Assert.InRange(int.Parse(Find("Fps").GetComponent<GUIText>().text.Substring(4)), 45, 51);
        Run("click PlayBtn", "wait 0.6");
        // After the level change only one counter remains.
        Assert.Single(Object.FindObjectsOfType<Fps>());
        Assert.StartsWith("FPS=", Find("Fps").GetComponent<GUIText>().text);
    }

    [Fact]
    public void Scenery_fireballs_train_light_and_wheel_trails()
    {
        Race();
        FireBall first = Object.FindObjectOfType<FireBall>();
        Assert.True(first.rigidbody.velocity.magnitude > 0);
        Run("wait 2");
        // A second fireball has appeared 2 s after the first.
        Assert.Equal(2, Object.FindObjectsOfType<FireBall>().Length);
        Transform train = Find("Train").transform;
        Assert.InRange(train.position.z, 60, 66);
        float dimmest = 1;
        for (int i = 0; i < 100; i++)
        {
            // 100 waits of 0.05 s sample 5 s of the light, and it dims below 0.5 at some point.
            Run("wait 0.05");
            dimmest = Math.Min(dimmest, Find("Light").GetComponent<Light>().intensity);
        }
        Assert.True(dimmest < 0.5f);
        Run("pass 0 Mark1", "wait 0.32");
        // The wheel trail emits 0.32 s after the car passes Mark1.
        Assert.True(Host.Car("0").wheelFR.transform.FindChild("wheel").particleEmitter.emit);
        Run("wait 45");
        // A destroyed Unity object compares as false, so after 45 s the first fireball has been
        // destroyed.
        Assert.False(first);
        Assert.Equal(-50, train.position.x, 0);
        Assert.InRange(train.position.z, 0, 100);
    }

    [Fact]
    public void Car_ui_flags_follow_the_held_move_buttons()
    {
        // The buttons and a car are built directly, without a race, so only CarUI and MoveCar act
        // on them.
        foreach (string name in new[] { "MoveForward", "MoveBack", "MoveLeft", "MoveRight" })
            Host.Button(name, Find("UICamera").transform);
        Transform car = Host.BuildCar("car", Vector3.zero);
        CarUI ui = car.gameObject.AddComponent<CarUI>();
        car.GetComponent<MoveCar>().vertical_axis = 1;
        Run("down MoveForward");
        Assert.True(ui.is_btn_forward_pressed);
        Run("up MoveForward", "down MoveBack");
        Assert.True(ui.is_btn_back_pressed);
        Run("up MoveBack", "down MoveLeft");
        // A side button alone clears both drive flags and sets vertical_axis to 0.
        Assert.False(ui.is_btn_forward_pressed || ui.is_btn_back_pressed);
        Assert.Equal(0, car.GetComponent<MoveCar>().vertical_axis);
        Assert.True(ui.is_btn_left_pressed);
        Run("up MoveLeft", "down MoveRight");
        Assert.True(ui.is_btn_right_pressed && !ui.is_btn_left_pressed);
    }

    [Fact]
    public void Labels_show_for_their_time_or_keep_their_text()
    {
        ShowLabel need_money = Find("NeedMoney").GetComponent<ShowLabel>();
        // With a time of 2 the text is still there at 1.9 s and cleared by 2.1 s. A time of -1
        // keeps it, and "" with 0 clears it at once.
        need_money.Show("Need Money!", 2);
        Run("wait 1.9");
        Assert.Equal("Need Money!", Text("NeedMoney"));
        Run("wait 0.2");
        Assert.Equal("", Text("NeedMoney"));
        need_money.Show("kept", -1);
        Run("wait 3");
        Assert.Equal("kept", Text("NeedMoney"));
        need_money.Show("", 0);
        Assert.Equal("", Text("NeedMoney"));
    }

    [Fact]
    public void Unknown_commands_and_names_get_one_line_and_the_run_goes_on()
    {
        // Each error is one line ending in a newline, and later commands still run.
        Assert.Equal("unknown command fly\n", Run("fly"));
        Assert.Equal("no active object named Nowhere\n", Run("click Nowhere"));
        Assert.Equal("no object or class named Nowhere\n", Run("show Nowhere"));
        Assert.Equal("no car 9\n", Run("pass 9 Start"));
        Assert.StartsWith("level Garage", Run("show"));
    }
}
