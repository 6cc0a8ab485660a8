/*
 * Drives a seven-heart health display from CurrentHealth. Every frame Update fills in any
 * unassigned heart object by searching the scene by name, clamps CurrentHealth into the
 * LowestHealth to MaxHealth range and flags death at the floor. It then matches CurrentHealth
 * against fixed values in steps of 10 and calls the per-heart helpers. Each heart owns three
 * objects, Full, Half and Empty, and each helper turns exactly one of them on. Within this class,
 * CurrentHealth is only set from StartHealth, clamped, or zeroed while a key is held.
 */
using UnityEngine;
using System.Linq;

public class HealthManager : MonoBehaviour
{
    public float StartHealth;
    /// <summary>
    /// Floor for CurrentHealth and the death value: reaching it exactly sets isDead and empties
    /// every heart.
    /// </summary>
    public float LowestHealth;
    /// <summary>
    /// Cap for CurrentHealth. At 140 each of the seven hearts covers 20 points and half a heart 10,
    /// which is what the fixed values in Update assume.
    /// </summary>
    public float MaxHealth = 140f;
    /// <summary>
    /// Start overwrites this initializer with StartHealth, so the value seen in play comes from
    /// StartHealth.
    /// </summary>
    public float CurrentHealth = 100;
    /// <summary>
    /// Set once health reaches LowestHealth; nothing in this class clears it again.
    /// </summary>
    public bool isDead;

    //1
    public GameObject Heart1Full;
    /// <summary>
    /// Each heart has three objects, one per look, and the helper methods keep exactly one of the
    /// three active.
    /// </summary>
    public GameObject Heart1Half;
    public GameObject Heart1Empty;

    //2
    public GameObject Heart2Full;
    public GameObject Heart2Half;
    public GameObject Heart2Empty;

    //3
    public GameObject Heart3Full;
    public GameObject Heart3Half;
    public GameObject Heart3Empty;

    //4
    public GameObject Heart4Full;
    public GameObject Heart4Half;
    public GameObject Heart4Empty;

    //5
    public GameObject Heart5Full;
    public GameObject Heart5Half;
    public GameObject Heart5Empty;

    //6
    public GameObject Heart6Full;
    public GameObject Heart6Half;
    public GameObject Heart6Empty;

    //7
    public GameObject Heart7Full;
    public GameObject Heart7Half;
    public GameObject Heart7Empty;

    // Start is called before the first frame update
    void Start()
    {
        // This runs before the first Update, so the first clamp applies to StartHealth: a
        // StartHealth of 200 becomes 140.
        CurrentHealth = StartHealth;
        
    }

    // Update is called once per frame
    void Update()
    {

        // Each lookup runs only while its field is null, so objects assigned in the Inspector are
        // kept. Passing true includes inactive objects, which matters because the helpers
        // deactivate the two unused looks of every heart. If no object has the name, indexing the
        // empty array throws and the rest of Update is skipped for that frame.
        Heart1Full = Heart1Full != null ? Heart1Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart1F").ToArray()[0];
        Heart1Half = Heart1Half != null ? Heart1Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart1H").ToArray()[0];
        Heart1Empty = Heart1Empty != null ? Heart1Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart1E").ToArray()[0];

        Heart2Full = Heart2Full != null ? Heart2Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart2F").ToArray()[0];
        Heart2Half = Heart2Half != null ? Heart2Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart2H").ToArray()[0];
        Heart2Empty = Heart2Empty != null ? Heart2Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart2E").ToArray()[0];

        Heart3Full = Heart3Full != null ? Heart3Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart3F").ToArray()[0];
        Heart3Half = Heart3Half != null ? Heart3Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart3H").ToArray()[0];
        Heart3Empty = Heart3Empty != null ? Heart3Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart3E").ToArray()[0];

        Heart4Full = Heart4Full != null ? Heart4Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart4F").ToArray()[0];
        Heart4Half = Heart4Half != null ? Heart4Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart4H").ToArray()[0];
        Heart4Empty = Heart4Empty != null ? Heart4Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart4E").ToArray()[0];

        Heart5Full = Heart5Full != null ? Heart5Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart5F").ToArray()[0];
        Heart5Half = Heart5Half != null ? Heart5Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart5H").ToArray()[0];
        Heart5Empty = Heart5Empty != null ? Heart5Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart5E").ToArray()[0];

        Heart6Full = Heart6Full != null ? Heart6Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart6F").ToArray()[0];
        Heart6Half = Heart6Half != null ? Heart6Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart6H").ToArray()[0];
        Heart6Empty = Heart6Empty != null ? Heart6Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart6E").ToArray()[0];

        Heart7Full = Heart7Full != null ? Heart7Full : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart7F").ToArray()[0];
        Heart7Half = Heart7Half != null ? Heart7Half : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart7H").ToArray()[0];
        Heart7Empty = Heart7Empty != null ? Heart7Empty : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "Heart7E").ToArray()[0];

        // Clamping comes before the death check, so health below the floor, say -15 with a floor
        // of 0, is raised to 0 and still counts as dead.
        if (CurrentHealth > MaxHealth)
        {
            CurrentHealth = MaxHealth;
        }
        if (CurrentHealth < LowestHealth)
        {
            CurrentHealth = LowestHealth;
        }
        // Exact float comparison; after the clamp, any value at or below the floor equals it.
        if (CurrentHealth == LowestHealth)
        {
            isDead = true;
        }

        // Zeroing comes after the clamp and the death check, so isDead is set on the following
        // frame, once those steps see the new value.
        if (Input.GetKey("p"))
        {
            CurrentHealth = 0;
        }



        // Independent exact-match checks, each setting all seven hearts. Worked case: 70 leaves
        // hearts 1 to 3 full (60 points), heart 4 half and hearts 5 to 7 empty. A value between
        // steps, such as 75, matches no block and the display keeps its last state.
        if (CurrentHealth == MaxHealth)
        {

            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            FullHeart5();
            FullHeart6();
            FullHeart7();
        }
        // The literals from 130 down to 10 stay fixed when MaxHealth or LowestHealth change; only
        // the top and bottom blocks follow those fields.
        if (CurrentHealth == 130)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            FullHeart5();
            FullHeart6();
            HalfHeart7();
        }
        if (CurrentHealth == 120)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            FullHeart5();
            FullHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 110)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            FullHeart5();
            HalfHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 100)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            FullHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 90)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            HalfHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 80)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            FullHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 70)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            HalfHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 60)
        {
            FullHeart1();
            FullHeart2();
            FullHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 50)
        {
            FullHeart1();
            FullHeart2();
            HalfHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 40)
        {
            FullHeart1();
            FullHeart2();
            EmptyHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 30)
        {
            FullHeart1();
            HalfHeart2();
            EmptyHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 20)
        {
            FullHeart1();
            EmptyHeart2();
            EmptyHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        if (CurrentHealth == 10)
        {
            HalfHeart1();
            EmptyHeart2();
            EmptyHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
        // This block comes last, so if LowestHealth equals one of the literals above, its
        // all-empty layout overrides that block in the same frame.
        if (CurrentHealth == LowestHealth)
        {
            EmptyHeart1();
            EmptyHeart2();
            EmptyHeart3();
            EmptyHeart4();
            EmptyHeart5();
            EmptyHeart6();
            EmptyHeart7();
        }
    }

    /// <summary>
    /// Every helper writes all three objects, not only the new one, so the result does not depend
    /// on which look was active before. Heart 1 is full from 20 up, half at 10 and empty only at
    /// LowestHealth.
    /// </summary>
    void FullHeart1()
    {
        Heart1Full.SetActive(true);
        Heart1Half.SetActive(false);
        Heart1Empty.SetActive(false);
    }
    void HalfHeart1()
    {
        Heart1Full.SetActive(false);
        Heart1Half.SetActive(true);
        Heart1Empty.SetActive(false);
    }
    void EmptyHeart1()
    {
        Heart1Full.SetActive(false);
        Heart1Half.SetActive(false);
        Heart1Empty.SetActive(true);
    }

    /// <summary>
    /// Heart 2 is full from 40 up, half at 30 and empty from 20 down.
    /// </summary>
    void FullHeart2()
    {
        Heart2Full.SetActive(true);
        Heart2Half.SetActive(false);
        Heart2Empty.SetActive(false);
    }
    void HalfHeart2()
    {
        Heart2Full.SetActive(false);
        Heart2Half.SetActive(true);
        Heart2Empty.SetActive(false);
    }
    void EmptyHeart2()
    {
        Heart2Full.SetActive(false);
        Heart2Half.SetActive(false);
        Heart2Empty.SetActive(true);
    }

    //3
    void FullHeart3()
    {
        // Heart 3 is full from 60 up, half at 50 and empty from 40 down.
        Heart3Full.SetActive(true);
        Heart3Half.SetActive(false);
        Heart3Empty.SetActive(false);
    }
    void HalfHeart3()
    {
        Heart3Full.SetActive(false);
        Heart3Half.SetActive(true);
        Heart3Empty.SetActive(false);
    }
    void EmptyHeart3()
    {
        Heart3Full.SetActive(false);
        Heart3Half.SetActive(false);
        Heart3Empty.SetActive(true);
    }

    //4
    void FullHeart4()
    {
        // Heart 4 is full from 80 up, half at 70 and empty from 60 down.
        Heart4Full.SetActive(true);
        Heart4Half.SetActive(false);
        Heart4Empty.SetActive(false);
    }
    void HalfHeart4()
    {
        Heart4Full.SetActive(false);
        Heart4Half.SetActive(true);
        Heart4Empty.SetActive(false);
    }
    void EmptyHeart4()
    {
        Heart4Full.SetActive(false);
        Heart4Half.SetActive(false);
        Heart4Empty.SetActive(true);
    }

    //5
    void FullHeart5()
    {
        // Heart 5 is full from 100 up, half at 90 and empty from 80 down.
        Heart5Full.SetActive(true);
        Heart5Half.SetActive(false);
        Heart5Empty.SetActive(false);
    }
    void HalfHeart5()
    {
        Heart5Full.SetActive(false);
        Heart5Half.SetActive(true);
        Heart5Empty.SetActive(false);
    }
    void EmptyHeart5()
    {
        Heart5Full.SetActive(false);
        Heart5Half.SetActive(false);
        Heart5Empty.SetActive(true);
    }

    //6
    void FullHeart6()
    {
        // Heart 6 is full from 120 up, half at 110 and empty from 100 down.
        Heart6Full.SetActive(true);
        Heart6Half.SetActive(false);
        Heart6Empty.SetActive(false);
    }
    void HalfHeart6()
    {
        Heart6Full.SetActive(false);
        Heart6Half.SetActive(true);
        Heart6Empty.SetActive(false);
    }
    void EmptyHeart6()
    {
        Heart6Full.SetActive(false);
        Heart6Half.SetActive(false);
        Heart6Empty.SetActive(true);
    }

    //7
    void FullHeart7()
    {
        // Heart 7 is full only at MaxHealth, half at 130 and empty from 120 down.
        Heart7Full.SetActive(true);
        Heart7Half.SetActive(false);
        Heart7Empty.SetActive(false);
    }
    void HalfHeart7()
    {
        Heart7Full.SetActive(false);
        Heart7Half.SetActive(true);
        Heart7Empty.SetActive(false);
    }
    void EmptyHeart7()
    {
        Heart7Full.SetActive(false);
        Heart7Half.SetActive(false);
        Heart7Empty.SetActive(true);
    }
}
