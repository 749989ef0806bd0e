// The start's scene, built in code in place of the engine's scene file: every object that the views,
// models and controllers use, with their components, inspector fields and button handlers. It
// plays typed commands as a user's input and prints the screen. Missing art is a blank
// placeholder: an object with no picture, or a clip with only a name and a length.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the whole scene in code: each object made through Make is registered by name in the
/// objects map, given its components and inspector fields, and linked to its view, model or
/// controller, and all views and models are assigned to their controllers only once every object
/// exists. Run splits a command line into words, Do carries it out against objects currently shown,
/// and then PlayerLoop runs SettleSeconds of game time. Screen reads the objects PlayerLoop holds
/// and prints one line per active object that shows something or is a blank placeholder.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Game time that runs after each command.
    /// </summary>
    public const float SettleSeconds = 6;

    /// <summary>
    /// The usage line, returned for an unknown command or when a command's arguments are missing or
    /// cannot be parsed.
    /// </summary>
    public const string Commands = "commands: type OBJECT TEXT | click OBJECT | pole left|mid|right | mouse X Y | wait SECONDS";

    /// <summary>
    /// Every object Make has created, keyed by its name; a later Make with the same name would
    /// replace the earlier entry.
    /// </summary>
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public GameScene()
    {
        // This comes before the first Make, because every GameObject constructor registers itself
        // with PlayerLoop.
        PlayerLoop.Reset();

        GameObject camera = Make("camera", null);
        Camera mainCamera = camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<MainCameraController>();

        GameObject controllers = Make("controllers", null);
        ControllersModel controllersModel = controllers.AddComponent<ControllersModel>();
        LoginController login = controllers.AddComponent<LoginController>();
        PregameController pregame = controllers.AddComponent<PregameController>();
        PuzzleController puzzle = controllers.AddComponent<PuzzleController>();
        MessageController message = controllers.AddComponent<MessageController>();
        GameController game = controllers.AddComponent<GameController>();
        GameObject sound = Make("music", controllers);
        SoundController soundController = sound.AddComponent<SoundController>();
        // The sound controller gets an array with one AudioSource, which sits on its own music
        // object.
        soundController.audioSources = new[] { sound.AddComponent<AudioSource>() };
        controllersModel.mainCamera = camera;

        GameObject models = Make("models", null);
        MainModel mainModel = models.AddComponent<MainModel>();
        mainModel.parse = models.AddComponent<ParseModel>();
        mainModel.dataLogic = models.AddComponent<DataLogicModel>();
        PuzzleModel puzzleModel = models.AddComponent<PuzzleModel>();

        GameObject canvas = Make("canvas", null);
        RectTransform canvasRect = canvas.AddComponent<RectTransform>();
        // The canvas centre is 960,540 and its rect starts at -960,-540 with size 1920 by 1080, so
        // it spans 0 to 1920 across and 0 to 1080 up.
        canvasRect.position = new Vector3(960, 540, 0);
        canvasRect.rect = new Rect(-960, -540, 1920, 1080);
        canvas.AddComponent<Canvas>().worldCamera = mainCamera;
        canvas.AddComponent<ControllerUIs>();

        LoginView loginView = canvas.AddComponent<LoginView>();
        // Arguments of false create the object hidden, and the views decide when it is shown.
        loginView.BackgroundImageLS = Make("background", canvas, false);
        loginView.titleLabelLS = Label("title", canvas, "Log in", false);
        loginView.usernameInputFieldLS = Field("username", canvas);
        loginView.passwordInputFieldLS = Field("password", canvas);
        loginView.LogInButtonLS = ButtonObject("login", canvas, login.loginCheckEvent, false);
        loginView.LogInFailImageLS = Make("loginFailedImage", canvas, false);

        // The video object has no parent and is shown from the start, but its four buttons are
        // children of the canvas.
        GameObject video = Make("video", null);
        video.AddComponent<VideoPlayer>();
        PregameView pregameView = video.AddComponent<PregameView>();
        // Clip lengths are seconds of game time, and VideoPlayer plays each clip for that long; a
        // 3 s clip ends within one 6 s settle.
        pregameView.loadingVideo = new VideoClip("loading", 2);
        pregameView.gameObjectiveVideo = new VideoClip("gameObjective", 3);
        pregameView.ruleOneVideo = new VideoClip("ruleOne", 3);
        pregameView.ruleTwoVideo = new VideoClip("ruleTwo", 3);
        pregameView.ruleThreeVideo = new VideoClip("ruleThree", 3);
        pregameView.controlsVideo = new VideoClip("controls", 3);
        pregameView.nextVideoButton = ButtonObject("next", canvas, pregame.nextVideoEvent, false);
        pregameView.videoSkipButton = ButtonObject("skip", canvas, pregame.skipRulesVideoEvent, false);
        pregameView.videoReplayButton = ButtonObject("replay", canvas, pregame.replayEvent, false);
        pregameView.videoContinueButton = ButtonObject("continue", canvas, pregame.continueEvent, false);

        GameView gameView = canvas.AddComponent<GameView>();
        gameView.hintButton = ButtonObject("hint", canvas, game.hintEvent, false);
        gameView.backButton = ButtonObject("back", canvas, game.backEvent, false);
        gameView.restartButton = ButtonObject("restart", canvas, game.restartEvent, false);
        gameView.exitButton = ButtonObject("exit", canvas, game.exitEvent, false);
        gameView.movesLabel = Label("movesLabel", canvas, "Moves", false);
        gameView.movesCount = Label("movesCount", canvas, "0", false);
        gameView.attemptsLabel = Label("attemptsLabel", canvas, "Attempts", false);
        gameView.attemptsCount = Label("attemptsCount", canvas, "0", false);

        MessageView messageView = canvas.AddComponent<MessageView>();
        messageView.screen = Make("screen", canvas, false);
        // No listener is attached to the window, yes or no buttons here.
        messageView.window = ButtonObject("window", canvas, null, false);
        messageView.window.AddComponent<Animator>();
        // The label is active itself but hidden while the window is hidden, because
        // activeInHierarchy also checks the parent.
        Label("message", messageView.window, "", true);
        messageView.yesButton = ButtonObject("yes", canvas, null, false);
        messageView.notButton = ButtonObject("no", canvas, null, false);

        ButtonObject("soundOn", canvas, soundController.turnOnSound, true);
        ButtonObject("soundOff", canvas, soundController.turnOffSound, true);

        // Adding the RectTransform replaces the follower's Transform and keeps the canvas as its
        // parent.
        GameObject follower = Make("follower", canvas);
        follower.AddComponent<RectTransform>();
        follower.AddComponent<particleSystemController>().camera = mainCamera;

        PuzzleView puzzleView = models.AddComponent<PuzzleView>();
        puzzleView.poles = Make("poles", null);
        puzzleView.poles.AddComponent<Animator>();
        // The poles start hidden, each under the poles object and with its own particles child.
        puzzleView.leftPole = PoleObject("leftPole", Pole.LOCATION.LEFT, puzzleView.poles, controllersModel);
        puzzleView.midPole = PoleObject("midPole", Pole.LOCATION.MID, puzzleView.poles, controllersModel);
        puzzleView.rightPole = PoleObject("rightPole", Pole.LOCATION.RIGHT, puzzleView.poles, controllersModel);
        puzzleView.basis = Make("basis", null, false);
        puzzleView.smallDisc = DiscObject("smallDisc");
        puzzleView.mediumDisc = DiscObject("mediumDisc");
        puzzleView.largeDisc = DiscObject("largeDisc");
        puzzleView.xLargeDisc = DiscObject("xLargeDisc");

        // The controllers and the puzzle model get their views and models only after all objects
        // and handlers above exist.
        login.view = loginView;
        login.model = mainModel;
        pregame.view = pregameView;
        pregame.model = mainModel;
        puzzle.view = puzzleView;
        puzzle.model = puzzleModel;
        message.view = messageView;
        message.model = mainModel;
        game.view = gameView;
        game.model = mainModel;
        puzzleModel.view = puzzleView;
        puzzleModel.model = mainModel;
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException, and this happens even for hidden objects.
    /// </summary>
    public GameObject this[string name] => objects[name];

    public T Get<T>(string name)
    {
        return objects[name].GetComponent<T>();
    }

    /// <summary>
    /// Plays one typed command as the user's input, then runs SettleSeconds of game time. Gives what
    /// the screen says back to a command that could not be done, else an empty string.
    /// </summary>
    public string Run(string command)
    {
        // At most three words are kept, so the text can contain spaces: "type username a b" gives
        // type, username, "a b". Repeated spaces are dropped, and a blank line gives no words.
        string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string answer;
        try
        {
            answer = Do(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            answer = Commands;
        }
        // Game time also advances after a blank, refused or malformed command.
        PlayerLoop.Run(SettleSeconds);
        return answer;
    }

    string Do(string[] words)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                return "";
            case "type":
                InputField field = Shown(words[1])?.GetComponent<InputField>();
                if (field == null)
                {
                    return words[1] + " is not an input field on the screen";
                }
                // Typing with no text empties the field.
                field.text = words.Length > 2 ? words[2] : "";
                return "";
            case "click":
                // Shown gives null for an unknown or hidden object, and both cases get the same
                // refusal.
                Button button = Shown(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    return words[1] + " is not a button on the screen";
                }
                if (!button.interactable)
                {
                    return words[1] + " can't be clicked now";
                }
                try
                {
                    // An exception from a handler is logged instead of thrown, so Run still
                    // settles and the screen is still printed.
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
                return "";
            case "pole":
                // The word is joined to "Pole", so "pole left" looks up leftPole.
                GameObject pole = Shown(words[1] + "Pole");
                if (pole?.GetComponent<PoleController>() == null)
                {
                    return "pole " + words[1] + " is not on the screen";
                }
                // The call reaches OnMouseDown on every behaviour of the pole object.
                pole.SendMessage("OnMouseDown");
                return "";
            case "mouse":
                // The invariant culture makes "1.5" parse the same way on any machine locale.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                return "";
            case "wait":
                // This is added to the settle that follows, so "wait 4" advances 10 s in total.
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            default:
                return Commands;
        }
    }

    GameObject Shown(string name)
    {
        // An object counts as shown only when it is active and every ancestor is active too.
        return objects.TryGetValue(name, out GameObject found) && found.activeInHierarchy ? found : null;
    }

    /// <summary>
    /// Each object on the screen with what it shows: texts, buttons, the video playing, each
    /// animator's last trigger and state and its true bools, the music, particles and the follower.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- game time {0:0.0} s ---", Time.time));
        foreach (GameObject shown in PlayerLoop.Objects.Where(o => o.activeInHierarchy))
        {
            List<string> parts = new List<string>();
            InputField field = shown.GetComponent<InputField>();
            Text text = shown.GetComponent<Text>();
            Button button = shown.GetComponent<Button>();
            VideoPlayer video = shown.GetComponent<VideoPlayer>();
            Animator animator = shown.GetComponent<Animator>();
            AudioSource audio = shown.GetComponent<AudioSource>();
            ParticleSystem particle = shown.GetComponent<ParticleSystem>();
            if (field != null)
                parts.Add("input \"" + field.text + "\"");
            if (text != null)
                parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"" + (text.color.Equals(Color.red) ? " in red" : ""));
            if (button != null)
                parts.Add(button.interactable ? "button" : "button, not clickable");
            // A stopped video is no longer prepared, so it stops appearing here; a video that
            // ended on its own shows as ended.
            if (video != null && video.enabled && video.isPrepared)
                parts.Add((video.isPlaying ? "playing video " : "video ended: ") + video.clip.name);
            if (animator != null)
            {
                // Only parameters whose bool is currently true are listed; trigger names that were
                // only set as triggers read false.
                parts.AddRange(animator.parameters.Where(p => animator.GetBool(p.name)).Select(p => p.name + " on"));
                if (animator.lastTrigger != null)
                    parts.Add("trigger " + animator.lastTrigger);
                if (animator.lastState != null)
                    parts.Add("state " + animator.lastState);
            }
            if (audio != null)
                parts.Add((audio.isPlaying ? "playing " + audio.clip.name : "silent") + (audio.mute ? ", muted" : ""));
            if (particle != null && particle.isPlaying)
                parts.Add("particles playing");
            if (shown.GetComponent<particleSystemController>() != null)
                parts.Add("at " + shown.transform.localPosition);
            // An object with nothing to report is printed only when it is a blank placeholder, and
            // then by name alone.
            if (parts.Count > 0 || IsPlaceholder(shown))
                screen.AppendLine(shown.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
        }
        return screen.ToString();
    }

    /// <summary>
    /// A blank picture, such as the background: no component of its own and no children.
    /// </summary>
    static bool IsPlaceholder(GameObject gameObject)
    {
        // Transform is not a Behaviour, so an object with no other components counts.
        // ParticleSystem is not a Behaviour either, which is why it is checked separately; the
        // window fails the test because of its child label.
        return gameObject.GetComponent<Behaviour>() == null && gameObject.GetComponent<ParticleSystem>() == null && gameObject.transform.childCount == 0;
    }

    GameObject Make(string name, GameObject parent, bool shown = true)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root.
        made.transform.SetParent(parent?.transform);
        made.SetActive(shown);
        objects[name] = made;
        return made;
    }

    GameObject Label(string name, GameObject parent, string text, bool shown)
    {
        GameObject label = Make(name, parent, shown);
        label.AddComponent<Text>().text = text;
        return label;
    }

    GameObject Field(string name, GameObject parent)
    {
        // Input fields always start hidden.
        GameObject field = Make(name, parent, false);
        field.AddComponent<InputField>();
        return field;
    }

    GameObject ButtonObject(string name, GameObject parent, UnityAction onClick, bool shown)
    {
        GameObject button = Make(name, parent, shown);
        Button component = button.AddComponent<Button>();
        // A null handler gives a button with no listener.
        if (onClick != null)
        {
            component.onClick.AddListener(onClick);
        }
        return button;
    }

    GameObject PoleObject(string name, Pole.LOCATION location, GameObject poles, ControllersModel controllers)
    {
        GameObject pole = Make(name, poles, false);
        PoleController controller = pole.AddComponent<PoleController>();
        controller.controllers = controllers;
        controller.pole = location;
        // The particles object is named by replacing Pole with Particles, so leftPole gets
        // leftParticles; it is active itself but shown only while its pole is.
        controller.particle = Make(name.Replace("Pole", "Particles"), pole).AddComponent<ParticleSystem>();
        return pole;
    }

    GameObject DiscObject(string name)
    {
        // Discs are made hidden at the root, each with an Animator.
        GameObject disc = Make(name, null, false);
        disc.AddComponent<Animator>();
        disc.AddComponent<discController>();
        return disc;
    }
}
