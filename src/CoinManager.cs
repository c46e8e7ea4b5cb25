/*
 * Keeps the player's coin balance in a static total that is mirrored to PlayerPrefs, and tracks a
 * daily login streak there as well. Callers reach it through the lazily created singleton. Every
 * change to the balance is written back at once, while GetDay both reads and advances the streak.
 */
using System;
using UnityEngine;

public class CoinManager
{
    int levels = 30;
    int other;
    int[] data;
    /// <summary>
    /// Static, so every instance shares one balance, and each constructor call reloads it from
    /// PlayerPrefs.
    /// </summary>
    public static int total = 0;
    private bool debug = false;

    private static CoinManager instance;

    public CoinManager()
    {
        Recalc();
    }

    public static CoinManager GetInstance()
    {
        if (instance == null)
            instance = new CoinManager();
        return instance;
    }
    private void Recalc()
    {
        total = 0;
        if (PlayerPrefs.HasKey("coins"))
        {
            total = PlayerPrefs.GetInt("coins");
        }
        
    }
    public int GetTotalCoins()
    {
        return total;
    }
    /// <summary>
    /// Negative amounts are refused; zero succeeds without writing anything.
    /// </summary>
    public bool AddCoins(int coins) //gyakon 0-t is tudjon adni
    {
        if (coins < 0)
            return false;

        if (coins > 0)
        {
            total += coins;
            Save();
        }
        
        return true;
    }
    public bool UseCoins(int coins)
    {
        if (coins < 0)
            return false;

        // Spending more than the balance fails and leaves it untouched: with 30 coins,
        // UseCoins(50) returns false and UseCoins(30) leaves 0.
        if (coins > total)
            return false;

        if (coins > 0)
        {
            total -= coins;
            Save();
        }

        return true;
    }
    /// <summary>
    /// Runs the same checks as UseCoins without spending anything.
    /// </summary>
    public bool CanUseCoins(int coins)
    {
        if (coins < 0)
            return false;

        if (coins > total)
            return false;

        return true;
    }
    public void ResetCoins()
    {
        total = 0;
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetInt("coins", total);
    }

    /// <summary>
    /// Returns the streak length on the first call of a day and 0 on later calls that day. Dates
    /// are stored as year, month and day and compared at 1 am, so the difference is a whole number
    /// of days.
    /// </summary>
    private int ProcDaily()
    {
        DateTime now_time, last_time;
        var time = DateTime.Now.AddDays(-1);
        var year = time.Year;
        var mon = time.Month;
        var day = time.Day;
        int consecutive_days_index = 0;

        if(PlayerPrefs.HasKey("cons_last_day"))
        {
            consecutive_days_index = PlayerPrefs.GetInt("cons_last_day");
        }

        // On the very first run, yesterday is stored as the last day. The index read above is
        // still 0, so the one-day branch below raises it to 1 and returns 1.
        if(!PlayerPrefs.HasKey("cons_last_time_year")) //1. esetben (ha nincs last date-ja)
        {
            PlayerPrefs.SetInt("cons_last_time_year", time.Year); //-1 day
            PlayerPrefs.SetInt("cons_last_time_month", time.Month);
            PlayerPrefs.SetInt("cons_last_time_day", time.Day);
            PlayerPrefs.SetInt("cons_last_day", 1);
        }

        year = DateTime.Now.Year; //now init..
        mon = DateTime.Now.Month;
        day = DateTime.Now.Day;

        now_time = new DateTime(year, mon, day, 1, 0, 0); //always 1am
        if (debug)
            Debug.Log("now_time: " + now_time.ToString());

        last_time = now_time;

        if (PlayerPrefs.HasKey("cons_last_time_year"))
        {
            year = PlayerPrefs.GetInt("cons_last_time_year");
            mon = PlayerPrefs.GetInt("cons_last_time_month");
            day = PlayerPrefs.GetInt("cons_last_time_day");

            last_time = new DateTime(year, mon, day, 1, 0, 0);
            if (debug)
                Debug.Log("last_time: " + last_time.ToString());
            
        }

        double day_diff = (now_time - last_time).TotalDays;

        if (debug)
            Debug.Log("TotalDays: " + day_diff);

        //kell a kulon feltetel is kulonben day_diff 0 mp.-nel 1.esetben 0 ami passed..
        if(day_diff < 1 && PlayerPrefs.HasKey("cons_last_time_year"))
        {
            // A stored date of today or later returns 0 and writes nothing.
            return 0;
        }

        if(day_diff >= 1 && day_diff < 2)
        {
            consecutive_days_index++;

            year = DateTime.Now.Year;
            mon = DateTime.Now.Month;
            day = DateTime.Now.Day;
        }

        // A gap of two or more days restarts the streak at 1; consecutive days keep raising it
        // with no upper limit in this code.
        if(day_diff >= 2)
        {
            consecutive_days_index = 1;
            
            year = DateTime.Now.Year;
            mon = DateTime.Now.Month;
            day = DateTime.Now.Day;
        }

        //save the time and days for evaluating
        PlayerPrefs.SetInt("cons_last_time_year", year);
        PlayerPrefs.SetInt("cons_last_time_month", mon);
        PlayerPrefs.SetInt("cons_last_time_day", day);

        //save consecutive days
        PlayerPrefs.SetInt("cons_last_day", consecutive_days_index);

        if(debug)
            Debug.Log("day: " + consecutive_days_index);

        return consecutive_days_index; //osszesen hanyadik napja..
    }

    /// <summary>
    /// Not a pure getter: it updates the stored streak, so a second call on the same day returns 0.
    /// </summary>
    public int GetDay()
    {
        int day_index = ProcDaily();

        return day_index;
    }

    public void SetDebug(bool d)
    {
        debug = d;
    }
}
