/*
 * Locks a level group button once at Start when the last level reached is below
 * levelIndexToCompare, and shows the disabled or normal sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsGroupButton : MonoBehaviour
{
    [Header("Level group button Variables")]
    [SerializeField] private Image buttonImage;
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite disabledSprite;
    [SerializeField] private int levelIndexToCompare;

    private void Start()
    {
        // Example: lastLevelIndex 5 with levelIndexToCompare 6 locks the group.
        if(MainMenuManager.instance.lastLevelIndex < levelIndexToCompare)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }

        if(!GetComponent<Button>().interactable)
        {
            buttonImage.sprite = disabledSprite;
        }
        else
        {
            buttonImage.sprite = normalSprite;
        }
    }
    private void Update()
    {

    }
}
