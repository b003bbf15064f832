/*
 * Shows one randomly chosen gameplay tip when the scene starts, in Russian for Russian, Belarusian
 * or Ukrainian system languages and in English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Advice : MonoBehaviour
{
    [SerializeField]
    private Text advice;
    /// <summary>
    /// Tips for Russian, Belarusian and Ukrainian system languages; each array is indexed by its
    /// own length, so the two need not have matching lengths or order.
    /// </summary>
    string[] Advice_RUS = {"Купи новый прицел - получи добавку к бонусу",
    "Самое мощное оружие - BarretM82 можно получить, выполнив спец-задание",
    "Целься в голову - убивай с первого выстрела",
    "Бонусный процент дает дополнительные деньги после победы",
    "Процеты бонуса можно получить выполняя достижения",
    "Заходи в Бар чтобы получить ежедневные задания и спец-задание",
    "Каждое оружие имеет свою точность, скорострельность и урон",
    "Снайперские винтовки очень точные, но стреляют только одиночными",
    "За попадания в голову ты получаешь максимальное количество очков"};

    /// <summary>
    /// English tips, used for every other system language.
    /// </summary>
    string[] Advice_EN = {"Buy better sight - get more bonus",
    "The most powerful weapon - BarretM82 you can get after coмpleting special order",
    "Shot in head means: 'One shot - one kill'",
    "Bonus gives you more cash after gaмe",
    "You can increase bonus percent by coмpleting achieveмents",
    "Go to Bar and get daily order",
    "Every weapon has its own accuracy, fire rate and daмage",
    "Sniper rifles very accurate but have only seмi-autoмatic mode",
    "Headshot gives you maxiмuм aмount of points"};

    // Start is called before the first frame update
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Russian ||
            Application.systemLanguage == SystemLanguage.Belarusian ||
            Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            // The integer Random.Range excludes its upper bound, so the index falls between 0 and
            // Length - 1; an empty array would throw here.
            advice.text = Advice_RUS[Random.Range(0, Advice_RUS.Length)];
        } else {
            advice.text = Advice_EN[Random.Range(0, Advice_EN.Length)];
        }
    }
}
