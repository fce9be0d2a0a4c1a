using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's saved settings, best values and unlocks, kept in PlayerPrefs so that they survive
/// scene reloads. Unlock flags are 0 until the award is won, then 1.
/// </summary>
public static class Constnt
{
    public static int getPlayer()
    {
        return PlayerPrefs.GetInt("player", 0);
    }

    public static void setPlayer(int player)
    {
        PlayerPrefs.SetInt("player", player);
    }

    public static int getSound()
    {
        return PlayerPrefs.GetInt("sound", 1);
    }

    // Flips the sound setting and shows the matching icon.
    public static void setSound(Image img, Sprite on, Sprite off)
    {
        if (getSound() == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            img.sprite = off;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            img.sprite = on;
        }
    }

    public static int getScore()
    {
        return PlayerPrefs.GetInt("score", 0);
    }

    // Best values are only ever raised.
    public static void setScore(int score)
    {
        PlayerPrefs.SetInt("score", System.Math.Max(score, getScore()));
    }

    public static int getBanana()
    {
        return PlayerPrefs.GetInt("banana", 0);
    }

    public static void setBanana(int banana)
    {
        PlayerPrefs.SetInt("banana", System.Math.Max(banana, getBanana()));
    }

    public static int isBanana()
    {
        return PlayerPrefs.GetInt("bananaVisible", 0);
    }

    public static void setBananaVisibie()
    {
        PlayerPrefs.SetInt("bananaVisible", 1);
    }

    public static int getTenTimer()
    {
        return PlayerPrefs.GetInt("tenTimer", 0);
    }

    public static void setTenVisibie()
    {
        PlayerPrefs.SetInt("tenTimer", 1);
    }

    public static int getThreeTimer()
    {
        return PlayerPrefs.GetInt("threeTimer", 0);
    }

    public static void setThreeVisibie()
    {
        PlayerPrefs.SetInt("threeTimer", 1);
    }

    public static int getHat(int i)
    {
        return PlayerPrefs.GetInt("hat" + i, 0);
    }

    public static void setHat(int i)
    {
        PlayerPrefs.SetInt("hat" + i, 1);
    }

    public static int getMonkey(int i)
    {
        return PlayerPrefs.GetInt("monkey" + i, 0);
    }

    public static void setMonkey(int i)
    {
        PlayerPrefs.SetInt("monkey" + i, 1);
    }

    // 1 only where the no-ads purchase was made; the game has no purchase code, so nothing here sets it.
    public static int getNoAD()
    {
        return PlayerPrefs.GetInt("noAd", 0);
    }

    // Deaths before the next interstitial.
    public static int getAdNO()
    {
        return PlayerPrefs.GetInt("adNo", 5);
    }

    public static void setAdNo(int adNo)
    {
        PlayerPrefs.SetInt("adNo", adNo);
    }
}
