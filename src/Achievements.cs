using UnityEngine;

public static class Achievements
{
    public static int GetLevelReached() {
        return SPlayerPrefs.GetInt ("LevelReached", 0);
    }

    /// <summary>
    /// Устанавливает новый уровень игрока. Уровни должны открываться последовательно. Нельзя пропускать уровни, т.е. нельзя открыть 4-ый уровень без 3-го.
    /// </summary>
    /// <param name="level">Уровень до которого игрок дошёл</param>
    public static void SetLevelReached(int level) {
        int playerLevel = SPlayerPrefs.GetInt ("LevelReached", 0);

        // Only raises the stored level; a lower value is ignored, so replaying an earlier level
        // never loses progress. An equal value is written again.
        if (playerLevel > level)
            return;

        SPlayerPrefs.SetInt ("LevelReached", level);
        SPlayerPrefs.Save ();
    }

    /// <summary>
    /// Получить количество монет игрока
    /// </summary>
    /// <returns>Количество монет</returns>
    public static int GetBones() {
        return SPlayerPrefs.GetInt ("Bones", 0);
    }

    /// <summary>
    /// Изменить количество монет игрока
    /// </summary>
    /// <param name="value">Новое кол-во монет</param>
    public static void SetBones(int value) {
        // Not saved here; the value reaches disk on the next SPlayerPrefs.Save call.
        SPlayerPrefs.SetInt ("Bones", value);
    }

    /// <summary>
    /// Uses PlayerPrefs. Пользователь оставил отзыв
    /// </summary>
    /// <returns>true - мнение спрашивать не стоит, false - задать вопрос</returns>
    public static bool GameRated() {
        // Only the stored value 1 counts as rated; a missing key reads as 0.
        return (SPlayerPrefs.GetInt ("GameRated", 0) == 1);
    }

    /// <summary>
    /// Uses PlayerPrefs. Если пользователь оставил отзыв или нажал "Не напоминать", то больше показывать этот вопрос не требуется
    /// </summary>
    public static void SetGameRated() {
        SPlayerPrefs.SetInt ("GameRated", 1);
    }

    /// <summary>
    /// Очистка всех данных пользователя. Сбрасывает количество пройденных уровней на 0 и обнуление монет.
    /// </summary>
    public static void ClearAllProgress() {
        // "GameRated" and "MusicMute" are kept, so a reset does not ask for a rating again or
        // change the mute setting.
        SPlayerPrefs.DeleteKey ("LevelReached");
        SPlayerPrefs.DeleteKey ("Bones");
    }
}
