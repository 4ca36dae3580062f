/*
 * Keeps the UI texts as a table of rows, one row per text and one column per language, with the
 * chosen column held in the static LanguageInd and stored in PlayerPrefs under "Language".
 * GetString reads a row in the current column and passes column 2 through PersianFix with a line
 * width. SetLang stores a new choice and, when it differs from the current one, raises DoReset.
 * The next Update of any Strings component then reloads the current scene, so every label is built
 * again in the new language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Strings : MonoBehaviour {

    /// <summary>
    /// One row of the table: one text per language column, indexed by LanguageInd.
    /// </summary>
    public class Languages
    {
        public string[] Lang;

        public Languages (string[] _Lang)
        {
            Lang = _Lang;
        }
    }

    /// <summary>
    /// The column GetString reads; it is 0 until Awake loads the saved choice. It must stay within
    /// each row's three entries.
    /// </summary>
    public static int LanguageInd = 0;
    /// <summary>
    /// Raised by SetLang only on a change of column. It acts only in a scene that has an active
    /// Strings component whose Update can see it.
    /// </summary>
    public static bool DoReset = false;

    /// <summary>
    /// Callers address rows by position (the built scenes use rows 1, 4, 5, 17, 18, 19 and 20), so
    /// inserting or removing a row shifts every later index. Every row needs three entries, one per
    /// column, since GetString indexes the row with LanguageInd. Identical texts can sit in
    /// separate rows, so each caller's index decides which one it gets.
    /// </summary>
    public static Languages[] StringsArr = new Languages[] {

        new Languages(new string[] {"LorlaTix Studio","GünAy Studio","استودیو گونای"}),
        new Languages(new string[] { "English", "English", "English" }),
        new Languages(new string[] { "You Died", "Oldünüz", "شما مردید" }),
        new Languages(new string[] { "Catch the knife by tapping on it." , "biçaki yakalamadınız","چاقو را با زدن بر روی آن در هوا بگیرید"}),
        new Languages(new string[] { "Restart", "Tekrar Baslamak", "شروع دوباره" }),
        new Languages(new string[] { "Main Menu", "Ana Menu", "منوی اصلی" }),
        new Languages(new string[] { "Back", "Geri", "عقب" }),
        new Languages(new string[] { "Settings", "Ayarlar", "تنظیمات" }),
        new Languages(new string[] { "Chapters", "Bolümler", "فصل ها" }),
        new Languages(new string[] { "Start", "Başla", "شروع" }),
        new Languages(new string[] { "Odor Of Freedom", "Serbestlik kokusu", "بوی آزادی" }),
        new Languages(new string[] { "A Moment Of Peace", "Bir Rahatlik An", "لحظه ای آرامش" }),
        new Languages(new string[] { "Start Of Battle", "Basla", "شروع جدال" }),
        new Languages(new string[] { "Same As The Enemy", "Basla","همرنگ دشمن" }),
        new Languages(new string[] { "Re-encounter", "Basla","برخورد دوباره" }),
        new Languages(new string[] { "A Friend", "Basla","یک دوست" }),
        new Languages(new string[] { "Last Step", "Basla","قدم آخر" }),
        new Languages(new string[] { "Language", "Dil","زبان" }),
        new Languages(new string[] { "Turkce", "Turkce","Turkce" }),
        new Languages(new string[] { "فارسی", "فارسی","فارسی" }),
        new Languages(new string[] { "Delete Data", "Data Sil","پاک کردن داده ها" }),
        new Languages(new string[] { "You must not get near enemies" , "Dusmenlere yakin gitmeyin"  ,"به دشمنان نزدیک نشوید" }),
        new Languages(new string[] { "A Familiar Voice" , "Basla","صدای آشنا"  }),
        new Languages(new string[] { "About Us" , "Bizim Baremizde","درباره ما"  }),
        new Languages(new string[] { "Game Design, Director, Production Manager:" , "Bizim Baremizde1","طراح بازی,  کارگردان,  مدیرتولید:"  }),
        new Languages(new string[] { "Darian Holt", "Darian Holt" ,"دریان هولت"}),
        new Languages(new string[] { "Lorlatix Studio:" , "LorlaTix Studio:"  ,"استودیو گونای:" }),
        new Languages(new string[] { "Extreme","Uzman","حرفه ای" }),
        new Languages(new string[] {"To kill the enemy you can hold one of his hands using your finger and hit him with another finger","Super","برای زدن دشمن میتوانید با یک انگشت دست حمله ی او را گرفته و با دست دیگر به او ضربه بزنید" }),
        new Languages(new string[] { "Keep away from enemies as much as you can and run away from them","Super","تا حد امکان از دشمنان فاصله بگیرید و از دست آنها فرار کنید" }),
        new Languages(new string[] { "Shoot enemies, headshots result instant death","Super","به سمت دشمنان شلیک کنید  ,  تیراندازی به سر باعث کشته شدن سریع آنها میشود" }),
        new Languages(new string[] { "When low on health get shelter, reloading in shelter is a good strategy","Super","وقتی جانتان کم شد سنگر بگیرید  ,  عوض کردن خشاب در سنگر روش خوبیست" }),
        new Languages(new string[] { "Do not draw attention, avoid accidents" ,"Super","نباید باعث جلب توجه دشمنان شوید  , از تصادف بپرهیزید" }),
        new Languages(new string[] { "Stopping and exceeding speed limits draw attention" ,"Super","توفق کامل و یا سرعت زیاد باعث جلب توجه دشمنان میشود" }),
        new Languages(new string[] { "Keep away from enemy groups" ,"Super","از جمعیتهای زیاد دشمنان دوری کنید" }),
        new Languages(new string[] { "By passing from safe zones escape the enemy area","Super","با گذر از مسیر امن از منطقه دشمنان خارج شوید" }),
        new Languages(new string[] { "Shooting the shooter enemy results better damage and quicker death" ,"Super","شلیک کردن به شخص تیرانداز باعث نابودی سریعتر آنان میشود" }),
		new Languages(new string[] { "FreeBattle" ,"Savash","مبارزه آزاد" }),

        new Languages(new string[] { "Adrian Fell" ,"Adrian Fell","آدریان فل" }),
        new Languages(new string[] { "Bruno Lake" ,"Bruno Lake","برونو لیک" }),
        new Languages(new string[] { "Caspar Wynn" ,"Caspar Wynn","کاسپار وین" }),
        new Languages(new string[] { "Dario Flint" ,"Dario Flint","داریو فلینت" }),
        new Languages(new string[] { "Emil Stone" ,"Emil Stone","امیل استون" }),
        new Languages(new string[] { "Felix Marsh" ,"Felix Marsh","فلیکس مارش" }),
        new Languages(new string[] { "Greta Holt" ,"Greta Holt","گرتا هولت" }),
        new Languages(new string[] { "Hugo Crane" ,"Hugo Crane","هوگو کرین" }),
        new Languages(new string[] { "Ivo Reed" ,"Ivo Reed","ایوو رید" }),
        new Languages(new string[] { "Darian Holt" ,"Darian Holt","دریان هولت" }),
        new Languages(new string[] { "Jonas Pike" ,"Jonas Pike","یوناس پایک" }),
        new Languages(new string[] { "Kai Morrow" ,"Kai Morrow","کای مورو" }),
        new Languages(new string[] { "Leon Ashby" ,"Leon Ashby","لئون اشبی" }),
        new Languages(new string[] { "Marco Dale" ,"Marco Dale","مارکو دیل" }),
        new Languages(new string[] { "Nora Holt" ,"Nora Holt","نورا هولت" }),
        new Languages(new string[] { "Oskar Finch" ,"Oskar Finch","اسکار فینچ" }),
        new Languages(new string[] { "Paula Pike" ,"Paula Pike","پائولا پایک" }),
        new Languages(new string[] { "Voice Actors:" ,"Voice Actors:","صدا پیشگان:" }),
        new Languages(new string[] { "Quentin Hale" ,"Quentin Hale","کوئنتین هیل" }),
        new Languages(new string[] { "Rafael Dunn" ,"Rafael Dunn","رافائل دان" }),
        new Languages(new string[] { "Thanks To:" ,"Thanks To:","با تشکر از:" }),
        new Languages(new string[] { "Simon Beck" ,"Simon Beck","سایمون بک" }),
        new Languages(new string[] { "Tobias Wren" ,"Tobias Wren","توبیاس رن" }), 
        new Languages(new string[] { "2017" ,"2017","زمستان 95" }),
        new Languages(new string[] { "Game Testers:" ,"Game Testers:","تست بازی:" }),
        
        new Languages(new string[] { "Ugo Barrow" ,"Ugo Barrow","اوگو بارو" }),
        new Languages(new string[] { "Victor Lane" ,"Victor Lane","ویکتور لین" }),
        new Languages(new string[] { "Walter Pike" ,"Walter Pike","والتر پایک" }),
        new Languages(new string[] { "Xavier Cole" ,"Xavier Cole","خاویر کول" }),
        new Languages(new string[] { "Yannick Morrow" ,"Yannick Morrow","یانیک مورو" }),
        new Languages(new string[] { "Zoe Morrow" ,"Zoe Morrow","زوئی مورو" }),
        new Languages(new string[] { "Anton Grey" ,"Anton Grey","آنتون گری" }),
        new Languages(new string[] { "Boris Hart" ,"Boris Hart","بوریس هارت" }),
        new Languages(new string[] { "Cyril Moss" ,"Cyril Moss","سیریل ماس" }),
        new Languages(new string[] { "Dennis Ward" ,"Dennis Ward", "دنیس وارد"}),
        new Languages(new string[] { "Car Control:" ,"Araba Kontrol:","کنترل خودرو:" }),
        new Languages(new string[] { "With Phone" ,"Telephonila","با گوشی" }),
        new Languages(new string[] { "With Touch" ,"With Touch","با صفحه" }),
        new Languages(new string[] { "Erik Vance" ,"Erik Vance","اریک ونس" }),
        new Languages(new string[] { "Fabian Rhodes" ,"Fabian Rhodes","فابیان رودز" }),
        new Languages(new string[] { "Gideon Shaw" ,"Gideon Shaw","گیدئون شاو" }),
        new Languages(new string[] { "Henrik Lowe" ,"Henrik Lowe","هنریک لو" }),
        new Languages(new string[] { "Isidor Kent Marlow" ,"Isidor Kent Marlow","ایزیدور کنت مارلو" }),
        new Languages(new string[] { "Julian Frost" ,"Julian Frost","ژولیان فراست" }),
        new Languages(new string[] { "Konrad Miles Tate" ,"Konrad Miles Tate","کنراد مایلز تیت" }),
        new Languages(new string[] { "Lucas Penn" ,"Lucas Penn","لوکاس پن" }),
        new Languages(new string[] { "Matteo Cross" ,"Matteo Cross","ماتئو کراس" }),
        new Languages(new string[] { "Nils Harlow" ,"Nils Harlow","نیلز هارلو" }),

        new Languages(new string[] { "Lifes:" ,"Canlar:","تعداد جانها:" }),
        new Languages(new string[] { "Next Life:" ,"Sonraki Can:","زمان تا جان بعدی:" }),
        new Languages(new string[] { "Full Life:" ,"Canların Hepsi:","زمان تا پر شدن همه:" }),
        new Languages(new string[] { "Start" ,"Başla","شروع" }),
        new Languages(new string[] { "Fast Life", "Hızlı Can","افزایش سریع جان" }),
        new Languages(new string[] { "Join Telegram Chanel" , "Telegramda Uye Olun","عضو کانال تلگرام شوید"}),
        new Languages(new string[] { "Fallow Instagram" , "Instagramda Uye Olun","صفحه اینستگرام را دنبال کنید"}),
        new Languages(new string[] { "Watch Video" , "Video Izle","ویدئو تماشا کنید"}),
        new Languages(new string[] { "Get 2 Lifes" , "2 Can Alın","2 جان دریافت کنید"}),
        new Languages(new string[] { "Rate Game" , "Oyunu Oylayın","به بازی امتیاز دهید"}),

        new Languages(new string[] { "Otto Blake" ,"Otto Blake","اتو بلیک" }),
        new Languages(new string[] { "Pavel Stroud" ,"Pavel Stroud","پاول استرود" }),
        new Languages(new string[] { "Rolf Jensen" ,"Rolf Jensen","رولف جنسن" }),
        new Languages(new string[] { "Stefan Cove" ,"Stefan Cove","استفان کوو" }),
        new Languages(new string[] { "Teo Ramsey" ,"Teo Ramsey","تئو رمزی" }),
        new Languages(new string[] { "Viktor Hollis Brandt" ,"Viktor Hollis Brandt","ویکتور هالیس برانت" }),
        new Languages(new string[] { "" ,"","شهر نمونه" }),
		new Languages(new string[] { "Buy Game" ,"Buy Game","خرید بازی - حمایت از بازی ایرانی" }),
		new Languages(new string[] { "Always Full" ,"Always Full","5000 تومان - جان همیشه پر" }),
		new Languages(new string[] { "Thank you for Buying" ,"Thank you for Buying","از خرید شما متشکریم" }),
		new Languages(new string[] { "No Internet" ,"No Internet","اینترنت وصل نیست" })
};

    /// <summary>
    /// Loads the saved column before any Start runs, so labels filled in Start already read the
    /// right language; it is 0 when nothing is saved.
    /// </summary>
    private void Awake()
    {
        LanguageInd = PlayerPrefs.GetInt("Language", 0);
    }

    void Start ()
    {
        // Reads the key again. A stored -1 calls ShowLangPanel and falls back to column 0 for this
        // session, while PlayerPrefs keeps -1 until SetLang writes over it.
        LanguageInd = PlayerPrefs.GetInt("Language", 0);
        Debug.Log("Lang:" + LanguageInd);
        if (LanguageInd == -1)
        {
            ShowLangPanel();
            LanguageInd = 0;
        }
	}
	
	void Update ()
    {
        // ResetLevel clears DoReset before its first yield, and StartCoroutine runs it up to that
        // point at once. So only one reload starts, even with several Strings components updating
        // in the same frame.
        if (DoReset)
        {
            StartCoroutine(ResetLevel());
        }
	}

    public void ShowLangPanel()
    {
    }

    /// <summary>
    /// Always stores the choice. DoReset is raised only on a change: with the current column 0,
    /// SetLang(2) reloads the scene and SetLang(0) does not. Callers must pass 0, 1 or 2, because
    /// GetString indexes rows with this value.
    /// </summary>
    public static void SetLang(int _Ind)
    {
        Debug.Log("1");
        if (LanguageInd != _Ind)
            DoReset = true;
        else
            DoReset = false;
        LanguageInd = _Ind;
        // Saved at once, so the Awake of the reloaded scene reads the new column.
        PlayerPrefs.SetInt("Language", LanguageInd);
        Debug.Log("2");
    }

    /// <summary>
    /// Waits for the end of the frame so the frame's other updates finish, then reloads the scene
    /// by its build index.
    /// </summary>
    public IEnumerator ResetLevel()
    {
        DoReset = false;
        yield return new WaitForEndOfFrame();
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// _Ind is the row. Only column 2 goes through PersianFix.Persian.Fix, with _CharPerLine
    /// (default 100) as the line width; other columns come back as stored. A row or column out of
    /// range throws IndexOutOfRangeException.
    /// </summary>
    public static string GetString(int _Ind, int _CharPerLine = 100)
    {
        if(LanguageInd == 2)
            return PersianFix.Persian.Fix(StringsArr[_Ind].Lang[LanguageInd], _CharPerLine);
        else
            return StringsArr[_Ind].Lang[LanguageInd];       
    }
}
