/*
 * Static helpers used by the troop, AI and menu code: gated logging, editor-time loading of troop
 * stats from a scene TroopsData, JSON save and load of player progress, and background music
 * control. Pausing does not touch Time.timeScale. pauseGame and resumeGame flip a private flag,
 * set Constant.GAME_TIMESCALE to 0 or 1, and freeze or restore every legacy Animation, while _sync
 * and PauseRoutine let a coroutine wait until that scale is back to 1. The rest are small
 * utilities: counting text animations, word wrapping, angle range conversion and a staggered AI
 * start delay.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CommonMethods
{
    /// <summary>
    /// Filled by getSoundManager on its first lookup and reused after that.
    /// </summary>
    private static SoundManagerScript soundManager = null;
    private static bool isPausedVar = false;
    /// <summary>
    /// DrawDebugLine draws only while this is true.
    /// </summary>
    private static bool can_DrawDebugLine = false;

    public CommonMethods()
    {

    }

    public static void Log(string message)
    {
        // Messages reach the Unity console only while GameConstants.IsLogsEnabled is set.
        if (GameConstants.IsLogsEnabled)
            Debug.Log(message);
    }


    /// <summary>
    /// TO BE USED IN EDITOR ONLY
    /// </summary>
    public static TroopInfo[] LoadTroopsBasicData(TroopInfo[] Troops)
    {
        // Stats come from the first TroopsData found in the open scene; if there is none, the
        // array comes back unchanged.
        TroopsData TData = UnityEngine.Object.FindObjectOfType<TroopsData>();
        if (TData != null)
        {
            for (int i = 0; i < Troops.Length; i++)
            {
                TroopInfo Troop = Troops[i];
                // TroopId is 1-based, so TroopId 1 reads entry 0. Troops of any other type keep
                // their values.
                if (Troop.Type == GameConstants.TroopType.Soldier)
                {
                    Troop.Damage = TData.TroopsDetail[Troop.TroopId - 1].attack;
                    Troop.MaxHealth = TData.TroopsDetail[Troop.TroopId - 1].health;
                    // Health is reset to full every time stats are loaded.
                    Troop.CurrentHealth = Troop.MaxHealth;
                    Troop.FireRate = TData.TroopsDetail[Troop.TroopId - 1].fire_rate;
                    Troop.FiringAccoracy = TData.TroopsDetail[Troop.TroopId - 1].accoracy;
                }
                else if (Troop.Type == GameConstants.TroopType.Tank)
                {
                    Troop.Damage = TData.TroopsDetailTanks[Troop.TroopId - 1].attack;
                    Troop.MaxHealth = TData.TroopsDetailTanks[Troop.TroopId - 1].health;
                    Troop.CurrentHealth = Troop.MaxHealth;
                    Troop.FireRate = TData.TroopsDetailTanks[Troop.TroopId - 1].fire_rate;
                    Troop.FiringAccoracy = TData.TroopsDetailTanks[Troop.TroopId - 1].accoracy;
                }
                else if (Troop.Type == GameConstants.TroopType.Helicopter)
                {
                    // Helicopters read from TroopsDetailTanks starting at index 8: TroopId 1 reads
                    // entry 8 and TroopId 2 reads entry 9.
                    Troop.Damage = TData.TroopsDetailTanks[8 + Troop.TroopId - 1].attack;
                    Troop.MaxHealth = TData.TroopsDetailTanks[8 + Troop.TroopId - 1].health;
                    Troop.CurrentHealth = Troop.MaxHealth;
                    Troop.FireRate = TData.TroopsDetailTanks[8 + Troop.TroopId - 1].fire_rate;
                    Troop.FiringAccoracy = TData.TroopsDetailTanks[8 + Troop.TroopId - 1].accoracy;
                }
            }
        }
        return Troops;
    }



    // Save Player Data
    public static void SetPlayerData(PlayerGameData playerdata)
    {
        // Progress is stored as one JSON string; GetPlayerData must read it back in the same
        // shape.
        String playerDataJson = JsonController.GetJSONFromObject(playerdata);
        PreferenceManager.SetPlayerData(playerDataJson);
    }

    public static PlayerGameData GetPlayerData()
    {
        // Reads the JSON string that SetPlayerData wrote and deserializes it into PlayerGameData.
        String playerDataJson = PreferenceManager.GetPlayerData();
        PlayerGameData playerdata = JsonController.GetValueFromJSON<PlayerGameData>(playerDataJson);
        return playerdata;
    }



    public static SoundManagerScript getSoundManager()
    {
        if (soundManager == null)
        {
            // The tag search runs only while the cache is null, so later calls skip the scene
            // lookup.
            soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManagerScript>();
        }
        return soundManager;
    }

    /* Toggle Music */
    public static void handleSound()
    {
        // If music is enabled in preferences the BGMusic source is paused, otherwise it is played;
        // the choice depends on the stored setting, not on whether the source is playing.
        GameObject backgroundMusic = GameObject.FindGameObjectWithTag("BGMusic");
        // Check if sound on or off
        if (isMusicEnabled)
        {
            backgroundMusic.GetComponent<AudioSource>().Pause();
        }
        else
        {
            backgroundMusic.GetComponent<AudioSource>().Play();
        }
    }

    public static void pauseMenuMusic(bool pause)
    {
        GameObject backgroundMusic = GameObject.FindGameObjectWithTag("BGMusic");
        if (backgroundMusic == null) {
            return;
        }
        // The isPlaying checks stop repeated calls from restarting or re-pausing a source that is
        // already in the wanted state.
        if (pause)
        {
            if (backgroundMusic.GetComponent<AudioSource>().isPlaying)
            {
                backgroundMusic.GetComponent<AudioSource>().Pause();
            }

        }
        else if (!backgroundMusic.GetComponent<AudioSource>().isPlaying)
        {
            backgroundMusic.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Returns null while the game runs at scale 1, or when the object is inactive, because Unity
    /// cannot start a coroutine there; yielding on null waits only one frame. In any other case a
    /// caller can yield on the result to wait for resume.
    /// </summary>
    public static Coroutine _sync(MonoBehaviour onBehaviour)
    {
        if (Constant.GAME_TIMESCALE == 1)
            return null;
        if (!onBehaviour.gameObject.activeSelf)
        {
            return null;
        }
        return onBehaviour.StartCoroutine(PauseRoutine());
    }

    public static IEnumerator PauseRoutine()
    {
        // Polls once per fixed update until resumeGame sets the scale back to 1, then waits for
        // the end of that frame.
        while (Constant.GAME_TIMESCALE != 1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForEndOfFrame();
    }

    public static bool isPaused()
    {
        return isPausedVar;
    }

    public static bool isMusicEnabled
    {
        get
        {
            return PlayerPreferenceManager.IsMusicOn();
        }
    }

    public static bool isSoundEnabled
    {
        get
        {
            return PlayerPreferenceManager.IsSoundOn();
        }
    }

    public static bool pauseGame() 
    {
       
        // Work happens only on the running-to-paused transition, so repeated calls change nothing
        // and still return true.
        if (!isPausedVar)
        {
            isPausedVar = true;
            Constant.GAME_TIMESCALE = 0f;
            // Sets every state of every legacy Animation in the scene to speed 0; Animator
            // components are not found by this search.
            UnityEngine.Animation[] animation = UnityEngine.Object.FindObjectsOfType<UnityEngine.Animation>();
            foreach(UnityEngine.Animation anim in animation)
            {
                foreach (AnimationState animState in anim)
                {
                    animState.speed = 0f;
                }
            }
        }
       
        return isPausedVar;
    }
    public static bool resumeGame() 
    {
        // Mirrors pauseGame: it acts only while paused, restores speed 1 and returns false.
        if (isPausedVar)
        {
            isPausedVar = false;
            Constant.GAME_TIMESCALE = 1f;
            UnityEngine.Animation[] animation = UnityEngine.Object.FindObjectsOfType<UnityEngine.Animation>();
            foreach (UnityEngine.Animation anim in animation)
            {
                foreach (AnimationState animState in anim)
                {
                    animState.speed = 1f;
                }
            }
        }
        return isPausedVar;
    }

    /// <summary>
    /// The int bounds become floats. The coroutine runs on the given behaviour, so it stops if that
    /// object is deactivated or destroyed.
    /// </summary>
    public static void AnimateText(MonoBehaviour mono, Text txt, int from, int to, float time)
    {
        mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
    }

    /// <summary>
    /// Speed is in units per second: going from 0 to 100 over 2 s gives 50, so each frame adds 50
    /// times deltaTime. The text is written after the yield, and the last line sets the exact
    /// target because the final step usually overshoots it.
    /// </summary>
    static IEnumerator animateTextCoroutine(Text txt, float from, float to, float time)
    {
        float speed = (to - from) / time;

        if (speed > 0)
        {
            while (from < to)
            {

                from = from + speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }
        else
        {
            while (from > to)
            {
                from = from + speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }
        txt.text = ((int)to).ToString();
    }

    /// <summary>
    /// Greedy word wrap: words are added while the line stays within lineLength, then the line is
    /// flushed with a newline. The first word picks up a leading space that Substring(1) drops. For
    /// example, "ab cd ef" with lineLength 5 builds " ab\ncd ef" and returns "ab\ncd ef". A word
    /// longer than the limit stays whole on its own line.
    /// </summary>
    public static string ResolveTextSize(string input, int lineLength)
    {

        string[] words = input.Split(' ');
        string output = string.Empty;
        string line = string.Empty;

        foreach (string word in words)
        {
            string temp =  line + " " +  word;
            if (temp.Length > lineLength)
            {
                output += line + "\n";
                line = word;
            }
            else
            {
                line = temp;
            }
        }

        // Whatever is left in the line should be terminated 
        output += line;
        return output.Substring(1 , output.Length-1);
    }


    public static void AnimateTextWithSound(MonoBehaviour mono, Text txt, float from, float to, float time)
    {
        mono.StartCoroutine(animateTextCoroutineWithSound(txt, from, to, time));
    }

    /// <summary>
    /// Same timing as animateTextCoroutine, but plays the COUNTER sound once per frame while the
    /// number is changing.
    /// </summary>
    static IEnumerator animateTextCoroutineWithSound(Text txt, float from, float to, float time)
    {
        float speed = (to - from) / time;

        if (speed > 0)
        {
            while (from < to)
            {

                from = from + speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
                SoundManagerScript.GetInstance().playSound(Constant.Sounds.COUNTER);
            }
        }
        else
        {
            while (from > to)
            {
                from = from + speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
                SoundManagerScript.GetInstance().playSound(Constant.Sounds.COUNTER);
            }
        }
        txt.text = ((int)to).ToString();
    }

    public static void DrawDebugLine(Vector3 Source, Vector3 Target)
    {
        if (can_DrawDebugLine)
            Debug.DrawLine(Source, Target, Color.red);
    }

    /// <summary>
    /// Maps an angle in 0 to 360 onto -180 to 180; for example, 270 becomes -90, and values up to
    /// 180 pass through unchanged.
    /// </summary>
    public static float StraightAngle(float angle)
    {
        if (angle > 180.0f)
            return (angle - 360.0f);
        else
            return angle;
    }

    public static float WrappedAngle(float angle)
    {
        // Negative angles are turned into 0 to 360, e.g. -30 gives 330.
        if (angle < 0.0f)
            return (360.0f+angle);
        else
            return angle;
    }

    /// <summary>
    /// Returns a random start delay in seconds that staggers AI troops. Under 10 troops it is 3–5 s
    /// and under 20 it is 3–6 s; above that, PositionIndex picks a band for each 10 positions. With
    /// 30 troops and PositionIndex 25 the delay is 7–8 s, and with 60 troops it is 13–15 s. Float
    /// Random.Range includes both ends.
    /// </summary>
    public static float GetInitialWait(TroopInfo info , float troopCout) {
        if (troopCout < 10)
        {
            return UnityEngine.Random.Range(3f,5f);
        }
        else if (troopCout < 20)
        {
            return UnityEngine.Random.Range(3f,6f);
        }
        else if (troopCout < 50)
        {
            // Under 50 troops, each band is 1 s wide and starts 2 s after the one before.
            if (info.PositionIndex < 10)
            {
                return UnityEngine.Random.Range(3f,4f);
            }
            else if (info.PositionIndex < 20)
            {
                return UnityEngine.Random.Range(5f,6f);
            }
            else if (info.PositionIndex < 30)
            {
                return UnityEngine.Random.Range(7f,8f);
            }
            else if (info.PositionIndex < 40)
            {
                return UnityEngine.Random.Range(9f,10f);
            }
            else if (info.PositionIndex < 50)
            {
                return UnityEngine.Random.Range(11f,12f);
            }
            else if (info.PositionIndex < 60)
            {
                return UnityEngine.Random.Range(13f,14f);
            }
            else if (info.PositionIndex < 70)
            {
                return UnityEngine.Random.Range(15f,16f);
            }
            else if (info.PositionIndex < 80)
            {
                return UnityEngine.Random.Range(17f,18f);
            }
            else if (info.PositionIndex < 90)
            {
                return UnityEngine.Random.Range(19f,20f);
            }
            else
            {
                return UnityEngine.Random.Range(21f,22f);
            }
        }
        else
        {
            // At 50 troops or more the bands are 2 s wide and mostly 5 s apart, ending at 45–47 s.
            if (info.PositionIndex < 10)
            {
                return UnityEngine.Random.Range(3f,5f);
            }
            else if (info.PositionIndex < 20)
            {
                return UnityEngine.Random.Range(8f,10f);
            }
            else if (info.PositionIndex < 30)
            {
                return UnityEngine.Random.Range(13f,15f);
            }
            else if (info.PositionIndex < 40)
            {
                return UnityEngine.Random.Range(18f,20f);
            }
            else if (info.PositionIndex < 50)
            {
                return UnityEngine.Random.Range(23f,25f);
            }
            else if (info.PositionIndex < 60)
            {
                return UnityEngine.Random.Range(28f,30f);
            }
            else if (info.PositionIndex < 70)
            {
                return UnityEngine.Random.Range(33f,35f);
            }
            else if (info.PositionIndex < 80)
            {
                return UnityEngine.Random.Range(38f,40f);
            }
            else if (info.PositionIndex < 90)
            {
                return UnityEngine.Random.Range(41f,43f);
            }
            else
            {
                return UnityEngine.Random.Range(45f,47f);
            }
        }
    }

}
