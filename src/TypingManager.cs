/*
 * Turns keyboard typing into player actions. Space, Left Shift and the 1, 2 and 3 keys each select
 * an action and show its prepared word. Other key presses during play are checked one character at
 * a time against the front of that word, and each match removes that character. When the word is
 * empty, the chosen action runs through GameManager's characterControl, and for energy and booster
 * a fresh word is rolled. Energy uses short words, and every other action uses long ones.
 */
using UnityEngine;
using TMPro;

public enum StateChoosed
{
    ADD_ENERGY,
    BOOSTER,
    OPPONENT_1,
    OPPONENT_2,
    DESTROY_TRAP
}

public class TypingManager : MonoBehaviour
{
    public static TypingManager Instance;

    public AudioSource audioSource;

    public TextMeshProUGUI textShowen;

    public string targetString;
    public string currentString;
    /// <summary>
    /// The action a completed word will trigger. It defaults to ADD_ENERGY, the first enum member.
    /// </summary>
    public StateChoosed stateChoosed;

    public string stringAddEnergy;
    public string stringBooster;
    public string stringOpponent1;
    public string stringOpponent2;
    public string stringTrap;

    /// <summary>
    /// Some words appear more than once.
    /// </summary>
    string[] listShortWord = new string[100] {
        "bola", "meja", "hati", "bunga", "bintang", "cinta", "biru", "angin", "jalan", "kerja", "domba", "taman",
        "kertas", "senja", "rindu", "hijau", "laut", "kamar", "rumah", "beras", "jarak", "malam", "gigi", "mata",
        "ceria", "asam", "besi", "kelas", "sepatu", "coklat", "jantung", "mawar", "yolo", "laptop", "pohon", "typo",
        "jeruk", "kubus", "bangun", "roda", "teman", "luka", "gurun", "salju", "kenal", "maksa", "pilar", "garam",
        "warna", "capek", "malas", "terang", "kudus", "sungai", "kipas", "lelah", "jangka", "ungu", "turu", "duduk",
        "jerami", "sedih", "rahim", "tempe", "kasih", "ratus", "gunung", "leher", "bakar", "pilar", "garis", "putih",
        "aspal", "roti", "beras", "kuali", "lingkung", "jantung", "tangga", "terus", "jalan", "bukit", "rela", "lapis",
        "atap", "lampu", "deras", "terap", "lapis", "pelan", "bentuk", "kuda", "benar", "rata", "nyala", "login",
        "benua", "hutan", "nicetry", "sumbu"
    };
    string[] listLongWord = new string[25] {
        "kegagalan", "keberhasilan", "loremipsum", "globalgamejam", "butacinta", "dolorsitamet", "senggoldong",
        "ajarindongpuh", "akumasihpemula", "freefire", "pengenturu", "bangudahbang", "caridoi", "rajamengetik",
        "kebahagiaan", "makemelaugh", "gagalmoveon", "pushrank", "kesetiaan", "indonesia", "gamedeveloper", "modeling",
        "menggambar", "emangboleh", "aakesianaa"
    };

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Prepares one word per action, so each choice has something to type.
    /// </summary>
    void Start()
    {
        SetUpAddEnergy();
        SetUpBooster();
        SetUpOpponent1();
        SetUpOpponent2();
        SetUpTrap();
    }

    public void SetUpAddEnergy()
    {
        stringAddEnergy = GetShortWord();
    }

    /// <summary>
    /// Choosing an action again restarts its word from the first letter. The stored word stays
    /// intact, and only currentString is consumed.
    /// </summary>
    public void ChooseAddEnergy()
    {
        stateChoosed = StateChoosed.ADD_ENERGY;
        SetTargetString(stringAddEnergy);
    }

    public void SetUpBooster()
    {
        stringBooster = GetLongWord();
    }

    public void ChooseBooster()
    {
        stateChoosed = StateChoosed.BOOSTER;
        SetTargetString(stringBooster);
    }

    /// <summary>
    /// CheckLetterTyping does not reroll the opponent and trap words, so each keeps its Start word
    /// for the whole race.
    /// </summary>
    public void SetUpOpponent1()
    {
        stringOpponent1 = GetLongWord();
    }

    public void ChooseOpponent1()
    {
        stateChoosed = StateChoosed.OPPONENT_1;
        SetTargetString(stringOpponent1);
    }

    public void SetUpOpponent2()
    {
        stringOpponent2 = GetLongWord();
    }

    public void ChooseOpponent2()
    {
        stateChoosed = StateChoosed.OPPONENT_2;
        SetTargetString(stringOpponent2);
    }

    public void SetUpTrap()
    {
        stringTrap = GetLongWord();
    }

    public void ChooseTrap()
    {
        stateChoosed = StateChoosed.DESTROY_TRAP;
        SetTargetString(stringTrap);
    }

    public void SetTargetString(string newTarget)
    {
        currentString = newTarget;
        textShowen.text = currentString;
    }

    void Update()
    {
        CheckInput();
    }

    void CheckInput()
    {
        // Selection keys are checked before the isPlaying test. An action can therefore be chosen
        // during the intro or countdown, but letters are only accepted during play.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ChooseAddEnergy();
        }
        else if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            ChooseBooster();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ChooseOpponent1();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            ChooseOpponent2();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            ChooseTrap();
        }
        else
        {
            if (!GameManager.Instance.isPlaying)
            {
                return;
            }

            // inputString holds the characters typed this frame. Frames with zero or several
            // characters are ignored, so two keys landing on the same frame are both dropped.
            if (Input.anyKeyDown)
            {
                string input = Input.inputString;
                if (input.Length == 1)
                {
                    CheckLetterTyping(input);
                }
            }
        }
    }

    public void CheckLetterTyping(string typingLetter)
    {
        // The key sound plays for every accepted character, whether right or wrong.
        audioSource.Play();

        // A wrong letter has no penalty, and the word stays as it is.
        if (IsCorrectLetter(typingLetter))
        {
            RemoveLetter();

            if (IsCompleted())
            {
                // After completion currentString stays empty, so no letter matches until an action
                // is chosen again. Each repeated action therefore needs a fresh selection.
                textShowen.text = "...";

                if (stateChoosed == StateChoosed.ADD_ENERGY)
                {
                    SetUpAddEnergy();
                    GameManager.Instance.characterControl.AddEnergy();
                }
                else if (stateChoosed == StateChoosed.BOOSTER)
                {
                    SetUpBooster();
                    GameManager.Instance.characterControl.Booster();
                }
                else if (stateChoosed == StateChoosed.OPPONENT_1)
                {
                    GameManager.Instance.characterControl.ShootingBullet(1);
                }
                else if (stateChoosed == StateChoosed.OPPONENT_2)
                {
                    GameManager.Instance.characterControl.ShootingBullet(2);
                }
                else if (stateChoosed == StateChoosed.DESTROY_TRAP)
                {
                    GameManager.Instance.characterControl.ShootingBullet(3);
                }
            }
        }
    }

    public bool IsCorrectLetter(string letter)
    {
        // An ordinal index of 0 means the word starts with the typed character. The check is
        // case-sensitive, so an uppercase A does not match a lowercase a.
        return currentString.IndexOf(letter, System.StringComparison.Ordinal) == 0;
    }

    public void RemoveLetter()
    {
        // Drops the first character and refreshes the shown text. For example, "bola" becomes
        // "ola".
        string newString = currentString.Remove(0, 1);
        SetTargetString(newString);
    }

    bool IsCompleted()
    {
        return currentString.Length == 0;
    }

    public string GetShortWord()
    {
        // The int overload excludes the maximum, so any index is valid.
        int randomIndex = Random.Range(0, listShortWord.Length);
        return listShortWord[randomIndex];
    }

    public string GetLongWord()
    {
        int randomIndex = Random.Range(0, listLongWord.Length);
        return listLongWord[randomIndex];
    }
}
