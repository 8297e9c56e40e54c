/*
 * Keeps the settings menu in step with the game: language through Lean Localization, music and
 * sound volume through exposed audio mixer parameters, and the full-screen flag. LoadData copies
 * the saved volumes and full-screen flag into fields, and Start then pushes them to the mixers,
 * sliders and toggle, so saved values only show if LoadData runs before Start. The language index
 * is not saved; Start derives it from Lean's current language. The next and previous buttons move
 * the index with wraparound, and each move calls SetLanguage and then refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Lean.Localization;

public class SettingsManager : MonoBehaviour, IDataPersistence
{
    [Header("Language Settings")]
    [SerializeField] private string[] languages;

    public Text languageText;
    public Button nextButton;
    public Button prevButton;

    private int currentLanguageIndex;

    [Space]
    [Header("Sound Settings")]
    public AudioMixerGroup musicAudioMixer;
    public AudioMixerGroup soundAudioMixer;
    public Slider musicSlider;
    public Slider soundSlider;
    /// <summary>
    /// These hold the last value written to each mixer and are what SaveData stores; they stay 0
    /// until LoadData runs.
    /// </summary>
    private float musicVolume;
    private float soundVolume;

    [Header("Full Screen Settings")]
    [SerializeField] private bool _isFullScreen;
    [SerializeField] private Toggle _fullScreenToggle;

    private void Start()
    {
        // Verificar o idioma atual do sistema e definir o idioma correspondente
        currentLanguageIndex = VerifySystemLanguage();
        Debug.Log("Current Level Index: " + currentLanguageIndex);

        UpdateLanguageText();

        // Adicionar os listeners nos botões para trocar de idioma
        nextButton.onClick.AddListener(NextLanguage);
        prevButton.onClick.AddListener(PreviousLanguage);

        // Musical Volume Settings
        musicAudioMixer.audioMixer.SetFloat("musicVolume", musicVolume);
        soundAudioMixer.audioMixer.SetFloat("soundVolume", soundVolume);
        musicSlider.value = musicVolume;
        soundSlider.value = soundVolume;

        // Full Screen Toggle
        _fullScreenToggle.isOn = _isFullScreen;
    }

    public void SaveData(ref GameData data)
    {
        data.musicVolume = musicVolume;
        data.soundVolume = soundVolume;
        data.isFullScreen = _isFullScreen;
    }

    public void LoadData(GameData data)
    {
        musicVolume = data.musicVolume;
        soundVolume = data.soundVolume;
        _isFullScreen = data.isFullScreen;
    }

    // Método para atualizar o texto do idioma
    private void UpdateLanguageText()
    {
        languageText.text = languages[currentLanguageIndex];
    }

    // Método para trocar o idioma para o próximo
    private void NextLanguage()
    {
        // With 11 entries, index 10 becomes 11, which fails the bounds check and is reset to 0.
        currentLanguageIndex++;

        // Verificar se o índice está fora dos limites da lista
        if (currentLanguageIndex >= languages.Length)
        {
            currentLanguageIndex = 0;
        }

        SetLanguage(currentLanguageIndex);
        UpdateLanguageText();
    }

    // Método para trocar o idioma para o anterior
    private void PreviousLanguage()
    {
        // From index 0 this gives -1, which wraps to languages.Length - 1, the last entry.
        currentLanguageIndex--;

        // Verificar se o índice está fora dos limites da lista
        if (currentLanguageIndex < 0)
        {
            currentLanguageIndex = languages.Length - 1;
        }

        SetLanguage(currentLanguageIndex);

        UpdateLanguageText();
    }

    // Método para definir a tela cheia
    public void SetFullScreen(bool isFullScreen)
    {
        // The window mode and the field are updated together, so SaveData stores the mode that is
        // actually in use.
        Screen.fullScreen = isFullScreen;
        _isFullScreen = isFullScreen;
    }

    // Método para definir o idioma com base no índice
    private void SetLanguage(int index)
    {
        // Maps an index to a Lean language name, the reverse of VerifySystemLanguage, so that
        // reading a name back gives the same index. Any index outside 0 to 10 falls back to
        // English, like index 0.
        switch (index)
        {
            case 0:
                LeanLocalization.SetCurrentLanguageAll("English");
                break;
            case 1:
                LeanLocalization.SetCurrentLanguageAll("Portuguese");
                break;
            case 2:
                LeanLocalization.SetCurrentLanguageAll("Spanish");
                break;
            case 3:
                LeanLocalization.SetCurrentLanguageAll("Chinese");
                break;
            case 4:
                LeanLocalization.SetCurrentLanguageAll("ChineseTraditional");
                break;
            case 5:
                LeanLocalization.SetCurrentLanguageAll("German");
                break;
            case 6:
                LeanLocalization.SetCurrentLanguageAll("Korean");
                break;
            case 7:
                LeanLocalization.SetCurrentLanguageAll("Japanese");
                break;
            case 8:
                LeanLocalization.SetCurrentLanguageAll("Russian");
                break;
            case 9:
                LeanLocalization.SetCurrentLanguageAll("Italian");
                break;
            case 10:
                LeanLocalization.SetCurrentLanguageAll("French");
                break;
            default:
                LeanLocalization.SetCurrentLanguageAll("English");
                break;
        }
    }

    // Método para verificar o idioma atual do sistema
    private int VerifySystemLanguage()
    {
        // An unlisted language name gives index 0, so the label shows languages[0] while Lean
        // keeps its own current language.
        switch (LeanLocalization.GetFirstCurrentLanguage())
        {
            case "English":
                return 0;
            case "Portuguese":
                return 1;
            case "Spanish":
                return 2;
            case "Chinese":
                return 3;
            case "ChineseTraditional":
                return 4;
            case "German":
                return 5;
            case "Korean":
                return 6;
            case "Japanese":
                return 7;
            case "Russian":
                return 8;
            case "Italian":
                return 9;
            case "French":
                return 10;
            default:
                return 0;
        }
    }

    // Métodos para ajustar o volume da música e dos sons
    public void SetMusicVolume(float _musicVolume)
    {
        // The slider value goes to the mixer parameter unchanged, so the slider range has to be in
        // the parameter's own units.
        musicAudioMixer.audioMixer.SetFloat("musicVolume", _musicVolume);
        musicVolume = _musicVolume;
    }

    public void SetSoundVolume(float _soundVolume)
    {
        soundAudioMixer.audioMixer.SetFloat("soundVolume", _soundVolume);
        soundVolume = _soundVolume;
    }
}
