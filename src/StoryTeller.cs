/*
 * Plays a two-character dialogue scene from a text script and .ogg voice files in the streaming
 * assets folder. Start loads the script and both sorted clip lists synchronously. It also starts
 * an intro coroutine that plays ambience and a ringtone, then clears the overlay after 8 s, which
 * opens the first line. Each later line starts on a Return press, through one ReadFromScript
 * coroutine for whichever of Tails or Amy holds the turn. That coroutine streams the clip, shows
 * the subtitle and moves the shared tailsLineCounter cursor past speaker and action tags, passing
 * the turn at the other speaker's tag.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Linq;
using UnityEngine.Networking;

public class StoryTeller : MonoBehaviour

{
    [SerializeField] Animator characterAnimator;
    [SerializeField] Camera cam;
    [SerializeField] AudioSource sfxAudioSource;
    [SerializeField] GameObject tailsHouseDoor;
    [SerializeField] Transform tailsWayPoints;
    [SerializeField] AnimationClip doorAnimation;
    [SerializeField] AudioClip birdsAudioClip;
    [SerializeField] AudioClip explosion;
    [SerializeField] AudioSource explosionAudio;
    [SerializeField] AudioClip ringtone;

    [SerializeField] public string sceneScriptName;
    [SerializeField] float waitToBeginDuration;
    string savedScriptName;

    [Header("Scene Fade Settings")]
    [SerializeField] RawImage fadeImage;
    [SerializeField] float beforeFadeDuration;
    [SerializeField] float fadeInDuration;
    [SerializeField] float fadOutDuration;

    [Header("TAILS")]
    [SerializeField] AudioSource tailsAudioSource;
    [SerializeField] Rigidbody tailsRigidbody;
    [SerializeField] string[] tailsVoiceLines;
    [SerializeField] TMP_Text tailsSubtitles;
    [SerializeField] GameObject tailsSubtitlePanel;
    [SerializeField] bool tailsIsTalking = true;
    /// <summary>
    /// Shared script cursor for both speakers; each line pre-increments it, so index 0 of
    /// scriptStorage is never examined.
    /// </summary>
    public int tailsLineCounter =0;
    public int tailsVoiceAudioCounter =0;
    List<string> tailsAudioFileNames = new List<string>();
    string tailsCurrentVoiceLine = string.Empty;

    [Header("AMY")]
    [SerializeField] AudioSource amyAudioSource;
  
    [SerializeField] string[] amyVoiceLInes;
    [SerializeField] TMP_Text amySubtitles;
    [SerializeField] GameObject amySubtitlePanel;
    [SerializeField] public bool amyIsTalking = false;
    public int amyLineCounter;
    public int amyVoiceAudioCounter;
    AudioClip amyCurrentLine;

    string[] scriptLines;
    bool characterHeaderFound = false;
    bool getNextLine = false;
    bool readline;
    bool haveCoversation;
    List<string> validExtensions = new List<string> { ".ogg" };
    

    [Space]
    public bool ScriptLoaded = false;

    int scriptCurrentLine = 0;
    public string[] scriptStorage;
    string scriptFile;

    public bool tailsVoiceAudioLoaded;
    public bool amyVoiceAudioLoaded;
    public bool voiceLInesLoaded;

    CharacterName characterNames;
    bool triggerCutscene;
    GameObject playerObject;
    [SerializeField] AudioSource ambianceSource;
    float birdsFadeinAmount;

    bool fadeAudio;
    void Start()
    {
        ambianceSource = ambianceSource.GetComponent<AudioSource>();
        characterAnimator = characterAnimator.GetComponent<Animator>();
        cam = cam.GetComponent<Camera>();
        tailsRigidbody = tailsRigidbody.GetComponent<Rigidbody>();
        ScriptLoaded = false;
        tailsVoiceAudioLoaded = false;
        amyVoiceAudioLoaded = false;
        tailsIsTalking = true;
        amyIsTalking = false;
        characterHeaderFound = false;
        getNextLine = false;
        voiceLInesLoaded = false;
        fadeImage.gameObject.SetActive(true);
        // StartCoroutine runs the intro up to its first wait at once. The loads below are
        // synchronous, so when the files exist their flags are already set on the first Update.
        StartCoroutine(StartCutScene());
        LoadSceneScript();
        LoadCharacterVoiceAudio(CharacterName.TAILS);
        LoadCharacterVoiceAudio(CharacterName.AMY);
        tailsAudioSource = tailsAudioSource.GetComponent<AudioSource>();
        amyAudioSource = amyAudioSource.GetComponent<AudioSource>();
        tailsSubtitles = tailsSubtitles.GetComponent<TMP_Text>();
        amySubtitles = amySubtitles.GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (tailsVoiceAudioLoaded && amyVoiceAudioLoaded)
        {
            voiceLInesLoaded = true;
        }

        if (ScriptLoaded && voiceLInesLoaded)
        {
            // haveCoversation is a one-shot trigger: it is cleared as soon as a line's coroutine
            // starts, so each Return or fade-in starts at most one line.
            // Past the last line or clip no line starts.
            if (haveCoversation == true && tailsLineCounter < scriptStorage.Length - 1)
            {
                // Only ReadFromScript switches the turn flags, always to opposite values, so at
                // most one of these branches starts a line per frame.
                if (tailsIsTalking && tailsVoiceAudioCounter < tailsVoiceLines.Length)
                {
                    FileInfo file = new FileInfo(tailsVoiceLines[tailsVoiceAudioCounter]);
                    StartCoroutine(ReadFromScript(CharacterName.TAILS, file.Name, "file:///" + tailsVoiceLines[tailsVoiceAudioCounter]));
                    haveCoversation = false;
                }
                if (amyIsTalking && amyVoiceAudioCounter < amyVoiceLInes.Length)
                {
                    FileInfo file2 = new FileInfo(amyVoiceLInes[amyVoiceAudioCounter]);
                    StartCoroutine(ReadFromScript(CharacterName.AMY, file2.Name, "file:///" + amyVoiceLInes[amyVoiceAudioCounter]));
                    haveCoversation = false;
                }
            }

            // Return is read after the start check, so its line starts on the next frame.
            if(Input.GetKeyDown(KeyCode.Return))
            {
                haveCoversation = true;
            }
        }
        if(fadeAudio)
        {
             // Volume rises 0.2 per second from 0, reaching 1 after 5 s, and overrides the
             // source's inspector volume from the first frame.
             birdsFadeinAmount += .2f * Time.deltaTime;
            ambianceSource.volume = birdsFadeinAmount;
        }
    }

    IEnumerator StartCutScene()
    {
        sfxAudioSource.clip = ringtone;
        ambianceSource.clip = birdsAudioClip;
        ambianceSource.Play();
        sfxAudioSource.PlayDelayed(4f);
        // The ringtone loops until a [PICKUPPHONE] tag stops it or [EXPLOSION] replaces the clip.
        sfxAudioSource.loop = true;
        fadeAudio = true;
        yield return new WaitForSeconds(8f);
        FadeScene("In");
        
    }
    /// <summary>
    /// Out fades the overlay to opaque and cancels a pending line; In clears it and triggers one.
    /// Contains is case-sensitive, and a string holding both words runs Out and then In.
    /// </summary>
    void FadeScene(string direction)
    {
        if(direction.Contains("Out"))
        {
            fadeImage.CrossFadeAlpha(1, fadeInDuration, false);
            haveCoversation = false;
        }
        if (direction.Contains("In"))
        {
            fadeImage.CrossFadeAlpha(0, fadOutDuration, false);
            haveCoversation = true;
        }
    }
   
    /// <summary>
    /// Example: sceneScriptName Intro reads Audio/VoiceLines/IntroScript.txt under the streaming
    /// assets path. Only fully empty lines are dropped, so whitespace-only lines stay and count.
    /// With no file, ScriptLoaded stays false and no line ever starts.
    /// </summary>
    void LoadSceneScript()
    {
        // the file path for script
        scriptFile = Application.streamingAssetsPath + "/Audio/VoiceLines/" + sceneScriptName + "Script.txt";

        // if the script exists load it
        if (File.Exists(scriptFile))
        {
            // read the file lines
            string[] allLines = File.ReadAllLines(scriptFile);

            // put the script line into script stroage
            scriptStorage = allLines
                .Where(x =>
                    !string.IsNullOrEmpty(x))
                .ToArray();

            ScriptLoaded = true;
        }
        //if no script found
        else
        {
            Debug.Log("No Script Found for Current Scene");
        }

    }

    /// <summary>
    /// Contains lets one call name both tags and load both lists, and a missing folder makes
    /// Directory.GetFiles throw. Array.Sort compares full paths as text, so Line10 sorts before
    /// Line2, and file numbers need equal width, such as Line02, to play in order.
    /// </summary>
    void LoadCharacterVoiceAudio(string characterName)
    {
        if(characterName.Contains(CharacterName.TAILS))
        {
            string tailsVoiceLinesPath = Application.streamingAssetsPath + "/Audio/VoiceLines/"+"Tails_VO";
            tailsVoiceLines = Directory.GetFiles(tailsVoiceLinesPath, "*.ogg");
            Array.Sort(tailsVoiceLines);
            tailsVoiceAudioLoaded = true;
        }
        if(characterName.Contains(CharacterName.AMY))
        {
            string amyVoiceLinesPath = Application.streamingAssetsPath + "/Audio/VoiceLines/" + "Amy_VO";
            amyVoiceLInes = Directory.GetFiles(amyVoiceLinesPath, "*.ogg");
            Array.Sort(amyVoiceLInes);
            amyVoiceAudioLoaded = true;
        }
    }
   
    /// <summary>
    /// Acts only if the named speaker still holds the turn. After the fetch the subtitle panels
    /// swap even if it failed; a failure only logs, and no counter moves.
    /// </summary>
    IEnumerator ReadFromScript(string characterName, string clipName, string path)
    {
      
        if(characterName.Contains(CharacterName.TAILS) && tailsIsTalking == true)
        {
            using (var www = UnityWebRequestMultimedia.GetAudioClip(path, AudioType.OGGVORBIS))
            {

                yield return www.SendWebRequest();
                tailsSubtitlePanel.SetActive(true);
                amySubtitlePanel.SetActive(false);
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    AudioClip _clip = DownloadHandlerAudioClip.GetContent(www);
                    _clip.name = clipName;

                    // While Tails is still speaking the fetched clip is dropped and nothing
                    // advances, so that trigger is spent.
                    if (!tailsAudioSource.isPlaying)
                    {
                        // Each check below tests the line the cursor points at after the steps
                        // before it, so one call can pass several tags.
                        tailsLineCounter++;
                        if (scriptStorage[tailsLineCounter].Contains(CharacterName.TAILS))
                        {
                            // Example: cursor 0, [TAILS] at 1, text at 2: the cursor ends on 2,
                            // that text is shown with this clip and the clip index advances.
                            tailsLineCounter++;
                            tailsSubtitles.SetText(scriptStorage[tailsLineCounter], true);
                            tailsAudioSource.PlayOneShot(_clip);
                            tailsVoiceAudioCounter++;
                        }
                        if(scriptStorage[tailsLineCounter].Contains(SceneActions.pickUpPhone))
                        {
                            sfxAudioSource.Stop();
                            tailsLineCounter += 2;
                            tailsSubtitles.SetText(scriptStorage[tailsLineCounter], true);
                            tailsAudioSource.PlayOneShot(_clip);
                           
                        }
                        if(scriptStorage[tailsLineCounter].Contains(SceneActions.explosion))
                        {
                            // The explosion replaces the ringtone on the shared source and plays
                            // once; the cursor steps past the tag with no subtitle.
                            sfxAudioSource.clip = explosion;
                            sfxAudioSource.loop = false;
                            sfxAudioSource.Play();
                            tailsLineCounter++;

                        }

                        if (scriptStorage[tailsLineCounter].Contains(CharacterName.AMY))
                        {
                            // The cursor stays on the [AMY] tag; Amy's next call steps past it.
                            amyIsTalking = true;
                            tailsIsTalking = false;
                        }
                    }
                }
            }
        }
        if(characterName.Contains(CharacterName.AMY) && amyIsTalking == true)
        {
            using (var www = UnityWebRequestMultimedia.GetAudioClip(path, AudioType.OGGVORBIS))
            {

                yield return www.SendWebRequest();
                tailsSubtitlePanel.SetActive(false);
                amySubtitlePanel.SetActive(true);
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    AudioClip _clip = DownloadHandlerAudioClip.GetContent(www);
                    _clip.name = clipName;

                    // As for Tails, nothing advances while her line is still playing.
                    if (!amyAudioSource.isPlaying)
                    {
                        tailsLineCounter++;
                        amyVoiceAudioCounter++;
                        if (scriptStorage[tailsLineCounter].Contains(CharacterName.AMY))
                        {
                            tailsLineCounter++;
                            amySubtitles.SetText(scriptStorage[tailsLineCounter], true);
                            amyAudioSource.PlayOneShot(_clip);
                        }
                        else
                        {
                            amySubtitles.SetText(scriptStorage[tailsLineCounter], true);
                            amyAudioSource.PlayOneShot(_clip);
                            tailsLineCounter++;
                        }

                        
                        
                    }

                    // On a [TAILS] tag it steps past it and returns the turn to Tails.
                    if (scriptStorage[tailsLineCounter].Contains(CharacterName.TAILS))
                    {
                        // This test sits outside the isPlaying check, so it can pass the turn back
                        // even when Amy's line was skipped as still playing.
                        tailsLineCounter++;
                        tailsIsTalking = true;
                        amyIsTalking = false;
                    }
                }
            }
            
            
        }
    }
 
    
}
