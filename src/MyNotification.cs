using System.Collections;
using UnityEngine;

public class MyNotification : MonoBehaviour
{
    [Header("Notification Variables")]
    [SerializeField] private Animator _anim;
    [SerializeField] private bool _managePlayMode;

    [Header("3D Indicator Variables")]
    [SerializeField] private GameObject _indicator;
    [SerializeField] private bool _showIndicator;

    // Initialization
    [SerializeField] private float showTime = 2f;
    [SerializeField] private float disableTime = 1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Activates the object, plays the sound, then runs a timed hide; the coroutine needs the
    /// object active to start.
    /// </summary>
    public void ShowNotification()
    {
        gameObject.SetActive(true);

        AudioManager.instance.Play("Notification");

        if (_indicator != null && _showIndicator)
        {
            _indicator.SetActive(true);
        }

        StartCoroutine(NotificationCoroutine());

        // Only switches to play mode when this notice is set to manage it and play is not yet
        // allowed.
        if (_managePlayMode && !GameManager.instance.canPlay)
        {
            UIManager.instance.ActivePlayMode();
        }
    }

    public void HideNotification()
    {
        // The "Out" trigger starts the exit animation; disableTime should cover its length.
        _anim.SetTrigger("Out");

        if (_indicator != null && _showIndicator)
        {
            _indicator.SetActive(false);
        }
    }

    /// <summary>
    /// Total visible time is showTime plus disableTime, e.g. 2 + 1 = 3 seconds, before the object
    /// is deactivated.
    /// </summary>
    private IEnumerator NotificationCoroutine()
    {
        // Wait for the notification to be visible
        yield return new WaitForSeconds(showTime);

        // Hide the notification
        HideNotification();

        // Wait for the notification to be hidden
        yield return new WaitForSeconds(disableTime);

        // Disable the notification
        gameObject.SetActive(false);
    }

    // Property to access the showTime variable
    public float ShowTime
    {
        get { return showTime; }
        // Changing this only affects notifications shown afterwards, since the wait reads it when
        // the coroutine reaches it.
        set { showTime = value; }
    }
}
