/*
 * Moves player progress between static Registry fields and PlayerPrefs. LoadData sets the purchase
 * flag and reads each level's unlock state and stars under keys built from Registry.Levels names.
 * It then reads audio, graphics quality and the coin count. SaveData writes the same values back,
 * except the purchase receipt.
 */
using UnityEngine;
using System;

public class SaveManager : MonoBehaviour
{
    public static string pirkimoIndeksas = "pirkimoKvitas";
    public static string PIRKIMO_KVITAS = "<PURCHASE_RECEIPT_PLACEHOLDER>";
	public static string audioOn = "audioOn";
	public static string graphicsQuality = "graphicsQuality";

    public static void LoadData()
    {
		if (Registry.pilnas == "taip") {
			Registry.nupirkta = "taip";
		}

        // The purchase is marked as made when the stored receipt string equals PIRKIMO_KVITAS.
        if (PlayerPrefs.HasKey(pirkimoIndeksas) && PlayerPrefs.GetString(pirkimoIndeksas) == PIRKIMO_KVITAS) {
            Registry.nupirkta = "taip";
        }

        for (int i = 0; i < Registry.levelUnlocked.Length; i++)
        {
            // Keys are the enum name of index i plus "Unlocked" or "Stars". A missing unlock key
            // reads as 0, while stars keep their current value when their key is absent.
            Registry.levelUnlocked[i] = PlayerPrefs.GetInt((Registry.Levels)i + "Unlocked", 0);
            if (PlayerPrefs.HasKey((Registry.Levels)i + "Stars"))
            {
                Registry.levelStars[i] = PlayerPrefs.GetInt((Registry.Levels)i + "Stars");
            }
        }
		Registry.levelUnlocked[0] = 2;

		if (PlayerPrefs.HasKey(audioOn)) {
			Registry.audioOn = IntToBool(PlayerPrefs.GetInt(audioOn));
			AudioListener.volume = Registry.audioOn ? 1 : 0;
		}

		if (PlayerPrefs.HasKey(graphicsQuality)) {
			Registry.currentQuality = PlayerPrefs.GetInt(graphicsQuality);
			// A saved MEDIUM_QUALITY is stored in Registry but not applied through
			// QualitySettings.
			if(Registry.currentQuality != Registry.MEDIUM_QUALITY){
				QualitySettings.SetQualityLevel(Registry.currentQuality, true);
			}
		}

		if(PlayerPrefs.HasKey("CollectedCoins")){
			Registry.collectedCoins = PlayerPrefs.GetInt("CollectedCoins", 0); 
		}
    }

    public static void SaveData()
    {
        for (int i = 0; i < Registry.levelUnlocked.Length; i++)
        {
			if (i == 0) {
				PlayerPrefs.SetInt((Registry.Levels)i + "Unlocked", 2);	
			}else{
				PlayerPrefs.SetInt((Registry.Levels)i + "Unlocked", Registry.levelUnlocked[i]);
			}
            PlayerPrefs.SetInt((Registry.Levels)i + "Stars", Registry.levelStars[i]);
        }

		PlayerPrefs.SetInt(audioOn, BoolToInt(Registry.audioOn));
		PlayerPrefs.SetInt(graphicsQuality, Registry.currentQuality);
		PlayerPrefs.SetInt("CollectedCoins", Registry.collectedCoins);
    }

    private static bool IntToBool(int param)
    {
		// Only 1 maps to true; 0, 2 or any other value gives false.
		return param == 1 ? true : false;
    }

    private static int BoolToInt(bool param)
    {
		return param ? 1 : (0);
    }
}
