/*
 * Plays the pre-game instructional videos on this object's VideoPlayer and toggles the buttons
 * that let the player skip, advance, replay or continue. playVideo maps a VIDEOS value to one of
 * six clips, prepares it and starts playback only once preparation has finished. All of this runs
 * inside a coroutine, so the caller is not blocked. fadeOutVideo lowers the player's camera alpha
 * in ten timed steps, and the draw/erase pairs switch button groups on and off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;

public class PregameView : MonoBehaviour
{
    public enum VIDEOS { LOADING, GAME_OBJECTIVE, RULE_1, RULE_2, RULE_3, CONTROLS };

    public VideoClip loadingVideo;
    public VideoClip gameObjectiveVideo;
    public VideoClip ruleOneVideo;
    public VideoClip ruleTwoVideo;
    public VideoClip ruleThreeVideo;
    public VideoClip controlsVideo;

    public GameObject nextVideoButton;
    public GameObject videoSkipButton;
    public GameObject videoReplayButton;
    public GameObject videoContinueButton;

    VideoPlayer videoPlayer;

    private void Start()
    {
        // Taken from the same GameObject, so the VideoPlayer must sit next to this script, and
        // Start must have run before any video method is called.
        videoPlayer = GetComponent<VideoPlayer>();
    }

    public void playVideo(VIDEOS pVideo)
    {
        StartCoroutine(playVideoRoutine(pVideo));
    }

    public IEnumerator playVideoRoutine(VIDEOS pVideo)
    {
        // There is no default branch, so a value outside the six cases leaves the previously
        // assigned clip in place.
        switch (pVideo)
        {
            case VIDEOS.LOADING:
                {
                    videoPlayer.clip = loadingVideo;
                    break;
                }
            case VIDEOS.GAME_OBJECTIVE:
                {
                    videoPlayer.clip = gameObjectiveVideo;
                    break;
                }
            case VIDEOS.RULE_1:
                {
                    videoPlayer.clip = ruleOneVideo;
                    break;
                }
            case VIDEOS.RULE_2:
                {
                    videoPlayer.clip = ruleTwoVideo;
                    break;
                }
            case VIDEOS.RULE_3:
                {
                    videoPlayer.clip = ruleThreeVideo;
                    break;
                }
            case VIDEOS.CONTROLS:
                {
                    videoPlayer.clip = controlsVideo;
                    break;
                }
        }

        // Play waits until isPrepared turns true, so a clip that never finishes preparing leaves
        // the coroutine waiting indefinitely.
        videoPlayer.Prepare();
        yield return new WaitUntil(() => videoPlayer.isPrepared);
        videoPlayer.Play();
    }

    public bool videoIsPlaying()
    {
        return videoPlayer.isPlaying;
    }

    public void stopCurrentVideo()
    {
        videoPlayer.Stop();
    }

    public void deactivateVideoPlayer()
    {
        videoPlayer.enabled = false;
    }

    public void fadeOutVideo(float pDuration)
    {
        StartCoroutine(fadeOutVideoRoutine(pDuration));
    }

    public IEnumerator fadeOutVideoRoutine(float pDuration)
    {
        // Ten equal waits each subtract 0.1 alpha. For example, with pDuration 2 each step is 0.2
        // s, and a player starting at full alpha 1.0 reaches about 0 after 2 s. The alpha is never
        // restored here.
        float part = pDuration / 10;
        int counter = 10;

        while (counter > 0)
        {
            yield return new WaitForSeconds(part);
            videoPlayer.targetCameraAlpha -= 0.1f;
            counter--;
        }
    }




    public void drawVideoSkipState()
    {
        videoSkipButton.SetActive(true);
    }

    public void eraseVideoSkipState()
    {
        videoSkipButton.SetActive(false);
    }

    public void drawNextVideoState()
    {
        nextVideoButton.SetActive(true);
    }

    public void eraseNextVideoState()
    {
        nextVideoButton.SetActive(false);
    }

    public void drawVideoOptionsState()
    {
        videoReplayButton.SetActive(true);
        videoContinueButton.SetActive(true);
    }

    public void eraseVideoOptionsState()
    {
        videoReplayButton.SetActive(false);
        videoContinueButton.SetActive(false);
    }

    public void eraseAllPregameStates()
    {
        videoSkipButton.SetActive(false);
        nextVideoButton.SetActive(false);
        videoReplayButton.SetActive(false);
        videoContinueButton.SetActive(false);
    }
}
