/*
 * Controls the player's hand model: the held item objects and animation playback through the
 * animator on the same object. Play looks up which AnimationGroup the requested clip belongs to.
 * When a fade group changes, it chains the old group's out clip, the new group's in clip and then
 * the clip itself. The static main instance lets other scripts drive the hands.
 */
using UnityEngine;

public class PlayerHands : MonoBehaviour
{
    public AnimationGroup[] AnimGroups;
    public GameObject Knife, GunClip, Gun;
    private LorlatixAnimator GAnim;

    public static PlayerHands main;

    void Awake()
    {
        // The grandparent of this object is exposed to CameraManager as the hands root.
        CameraManager.Hands = transform.parent.parent.gameObject;
        main = this;
        GAnim = GetComponent<LorlatixAnimator>();
    }

    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// 0 shows the knife, 1 shows the clip, and any other value shows the gun. Nothing is hidden
    /// here; DisableHandObjs does that.
    /// </summary>
    public void SetHandObj(int Item)
    {
        if (Item == 0)//knife
        {
            Knife.SetActive(true);
        }
        else if (Item == 1)//GunClip
        {
            GunClip.SetActive(true);
        }
        else//gun
        {
            Gun.SetActive(true);
        }
    }

    public void DisableHandObjs()
    {
        Knife.SetActive(false);
        GunClip.SetActive(false);
        Gun.SetActive(false);
    }

    private int LastPlayedID = 0;

    public void Play(string anim)
    {
        if (!GAnim) return;
        int PlayingAnimID = getAnimID(anim);

        // GroupID is used as an index into AnimGroups, so each group's GroupID must equal its
        // position in the array.
        if (!AnimGroups[PlayingAnimID].FadeGroup)
        {
            GAnim.Play(anim, LorlatixPlayMode.Direct);
        }
        else
        {
            // On a group change, the previous group's OutAnim plays first, and the new InAnim is
            // queued after it, or plays directly if there is no OutAnim.
            if (LastPlayedID != PlayingAnimID)
            {
                if (AnimGroups[LastPlayedID].OutAnim != null)
                    GAnim.Play(AnimGroups[LastPlayedID].OutAnim.name);
                if (AnimGroups[PlayingAnimID].InAnim != null)
                {
                    if (AnimGroups[LastPlayedID].OutAnim == null)
                    {
                        GAnim.Play(AnimGroups[PlayingAnimID].InAnim.name, LorlatixPlayMode.Direct);
                    }
                    else
                    {
                        GAnim.PlayQeueued(AnimGroups[PlayingAnimID].InAnim.name, LorlatixPlayMode.Direct);
                    }
                }
                // The requested clip plays directly when no transition clip was started; otherwise
                // it is queued behind them.
                if (AnimGroups[PlayingAnimID].InAnim == null && AnimGroups[LastPlayedID].OutAnim == null)
                    GAnim.Play(anim, LorlatixPlayMode.Direct);
                else if (AnimGroups[PlayingAnimID].InAnim != null)
                    GAnim.PlayQeueued(anim);
                else
                    GAnim.PlayQeueued(anim, LorlatixPlayMode.Direct);
            }
            else
                GAnim.Play(anim);
        }
        // Recorded so the next call can tell whether the group changed.
        LastPlayedID = PlayingAnimID;
    }

    public void PlayQueued(string anim)
    {
        GAnim.PlayQeueued(anim, LorlatixPlayMode.Direct);
    }

    private int getAnimID(string anim)
    {
        // Linear search over every clip of every group; the first clip with a matching name
        // decides the group. An unknown name logs an error and returns -99.
        foreach (AnimationGroup AG in AnimGroups)
        {
            foreach (AnimationClip AC in AG.Anims)
            {
                if (AC.name == anim)
                    return AG.GroupID;
            }
        }
        Debug.LogError("Animate Group Not Found, Anim Name = " + anim);
        return -99;
    }
}
