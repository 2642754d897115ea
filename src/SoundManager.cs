/*
 * Loads every game sound into a static table indexed by SoundType and plays it on demand.
 * SetAudioClip must run first, since each other method reads clips from SoundGroup by the enum's
 * position. Background music uses one looping source on a shared object. Effects use per-object
 * sources or an NGUI UIPlaySound. Volumes come from UserData.SoundKey and EffectKey, which hold 1
 * for on and 0 for off when set here.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Each value's position is its slot in SoundGroup, so the order must stay in step with
    /// SetAudioClip. NONE, at position 21, has no clip.
    /// </summary>
    public enum SoundType
    {
        TOUCH_BASE,
        TOUCH_NAIL,
        TOUCH_FLY,
        TOUCH_BANG,
        TOUCH_CUTTER,
        TOUCH_AX,
        TOUCH_ROSE,
        TOUCH_SAW,
        TOUCH_HAMMER,
        TOUCH_PICKAXE,
        TOUCH_STICK,
        TOUCH_DOLL,
        TOUCH_RICEPADDLE,
        TOUCH_HIGHHEEL,
        TOUCH_HULKHAND,
        BGM,
        BTN_BASE,
        BTN_BUY,
        BOX_OPEN,
        FEVER,
        STORY,

        NONE,
    }

    public static int Sound_Volume
    {
        get{return UserData.SoundKey;}
        // Stores the value in UserData, then persists it through DataManager; the effect volume
        // setter below follows the same pattern.
        set
        {
            UserData.SoundKey = value; DataManager.SaveSoundKey(string.Empty);
        }
    }

    public static int Effec_Volume
    {
        get{return UserData.EffectKey;}
        set
        {
            UserData.EffectKey = value; DataManager.SaveEffectKey(string.Empty);
        }
    }

    /// <summary>
    /// Holds 21 clips, one per SoundType before NONE. A slot stays null until SetAudioClip runs, or
    /// if Resources.Load finds no clip at that path.
    /// </summary>
    public static AudioClip[] SoundGroup = new AudioClip[21];
    public static void SetAudioClip()
    {
        SoundGroup[0] = Resources.Load("Sounds/Base_Touch", typeof(AudioClip)) as AudioClip;
        SoundGroup[1] = Resources.Load("Sounds/nail_clippers", typeof(AudioClip)) as AudioClip;
        SoundGroup[2] = Resources.Load("Sounds/fly_swatter", typeof(AudioClip)) as AudioClip;
        SoundGroup[3] = Resources.Load("Sounds/banghammer", typeof(AudioClip)) as AudioClip;
        SoundGroup[4] = Resources.Load("Sounds/cutter_knife", typeof(AudioClip)) as AudioClip;
        SoundGroup[5] = Resources.Load("Sounds/ax", typeof(AudioClip)) as AudioClip;
        SoundGroup[6] = Resources.Load("Sounds/rose_knife", typeof(AudioClip)) as AudioClip;
        SoundGroup[7] = Resources.Load("Sounds/chainsaw", typeof(AudioClip)) as AudioClip;
        SoundGroup[8] = Resources.Load("Sounds/hammer", typeof(AudioClip)) as AudioClip;
        SoundGroup[9] = Resources.Load("Sounds/pickaxe", typeof(AudioClip)) as AudioClip;
        SoundGroup[10] = Resources.Load("Sounds/yosulbong", typeof(AudioClip)) as AudioClip;
        SoundGroup[11] = Resources.Load("Sounds/doll", typeof(AudioClip)) as AudioClip;
        SoundGroup[12] = Resources.Load("Sounds/RICEPADDLE", typeof(AudioClip)) as AudioClip;
        SoundGroup[13] = Resources.Load("Sounds/Highheel", typeof(AudioClip)) as AudioClip;
        SoundGroup[14] = Resources.Load("Sounds/HULKHAND", typeof(AudioClip)) as AudioClip;
        SoundGroup[15] = Resources.Load("Sounds/bgm", typeof(AudioClip)) as AudioClip;
        SoundGroup[16] = Resources.Load("Sounds/button", typeof(AudioClip)) as AudioClip;
        SoundGroup[17] = Resources.Load("Sounds/Item_Buy", typeof(AudioClip)) as AudioClip;
        SoundGroup[18] = Resources.Load("Sounds/box_option", typeof(AudioClip)) as AudioClip;
        SoundGroup[19] = Resources.Load("Sounds/Fever_Song", typeof(AudioClip)) as AudioClip;
        SoundGroup[20] = Resources.Load("Sounds/On_the_Tip", typeof(AudioClip)) as AudioClip;
    }

    public static GameObject Sound_Object = null;
    public static GameObject Effect_Object = null;

    /// <summary>
    /// Creates the music object on the first call and reuses it, with its single AudioSource,
    /// afterwards. With Save set, On writes 1 or 0 into SoundKey; without Save, On is ignored. The
    /// clip loops at SoundKey volume, so 0 plays silently. Type must not be NONE, whose position
    /// lies past the table.
    /// </summary>
    public static void SetSoundSource(SoundType Type, bool On, bool Save)
    {
        if (Sound_Object == null)
        {
            Sound_Object = new GameObject("Sound_Objcet");
        }

        if(Save)
        {
            if (On)
                UserData.SoundKey = 1;
            else
                UserData.SoundKey = 0;
        }

        AudioSource audio = null;
        if (Sound_Object.GetComponent<AudioSource>() == null)
            audio = Sound_Object.AddComponent<AudioSource>();
        else
            audio = Sound_Object.GetComponent<AudioSource>();
        audio.clip = SoundGroup[(int)Type];
        audio.loop = true;
        audio.volume = UserData.SoundKey;
        audio.Play();
    }

    /// <summary>
    /// With Save set, it only records On in EffectKey and returns null. Otherwise it returns a new
    /// object with a non-looping, unplayed source at EffectKey volume, and playing it is left to
    /// the caller.
    /// </summary>
    public static GameObject SetEffectSource(string Name, SoundType Type, bool On, bool Save)
    {
        GameObject Temp = null;
        if (Save)
        {
            if (On)
                UserData.EffectKey = 1;
            else
                UserData.EffectKey = 0;
        }
        else
        {
            Temp = new GameObject("Effect_Objcet");

            AudioSource audio = null;
            if (Temp.GetComponent<AudioSource>() == null)
                audio = Temp.AddComponent<AudioSource>();
            else
                audio = Temp.GetComponent<AudioSource>();
            audio.clip = SoundGroup[(int)Type];
            audio.loop = false;
            audio.volume = UserData.EffectKey;
            audio.playOnAwake = false;
        }

        return Temp;
    }

    /// <summary>
    /// Only reapplies SoundKey as the music volume, so muting or unmuting takes effect without
    /// restarting the track. Nothing happens before SetSoundSource has created the object.
    /// </summary>
    public static void SoundPlay()
    {
        if (Sound_Object != null)
        {
            Sound_Object.GetComponent<AudioSource>().volume = UserData.SoundKey;
        }
    }

    /// <summary>
    /// Adds a source to obj when missing and swaps the clip only when it differs, so repeated calls
    /// with the same type reuse it. Volume is refreshed from EffectKey, and Play restarts the clip
    /// on every call.
    /// </summary>
    public static void EquipAudioSourcePlay(GameObject obj, SoundType Type)
    {
        if (obj.GetComponent<AudioSource>() == null)
            obj.AddComponent<AudioSource>();
        AudioSource audio = obj.GetComponent<AudioSource>();
        if(audio.clip != SoundGroup[(int)Type])
        {
            audio.clip = SoundGroup[(int)Type];
            audio.loop = false;
            audio.playOnAwake = false;
        }
        audio.volume = UserData.EffectKey;
        audio.Play();
    }

    /// <summary>
    /// Plays nothing itself: it attaches or enables a UIPlaySound on obj and gives it the clip and
    /// the EffectKey volume, leaving playback to that component. For NONE it disables an existing
    /// UIPlaySound instead.
    /// </summary>
    public static void EffectPlaySound(GameObject obj, SoundType Type)
    {
        if (Type != SoundType.NONE)
        {
            if (obj.GetComponent<UIPlaySound>() == null)
                obj.AddComponent<UIPlaySound>();

            obj.GetComponent<UIPlaySound>().enabled = true;

            UIPlaySound playSound = obj.GetComponent<UIPlaySound>();
            playSound.audioClip = SoundGroup[(int)Type];
            playSound.volume = UserData.EffectKey;
        }
        else
        {
            if (obj.GetComponent<UIPlaySound>() != null)
                obj.GetComponent<UIPlaySound>().enabled = false;
        }
    }
}
