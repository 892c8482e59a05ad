/*
 * On each click of this object's Button, plays audioButton through the SoundManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public AudioClip audioButton;
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { SoundManager.Instance.PlaySound(audioButton); });
    }
}
