/*
 * Abstract level catalogue that IconLayout reads from: groups list level ids, and each id has a
 * type selecting the button prefab, a title, and a state in which -1 marks it locked; startLevel
 * launches one.
 */
using UnityEngine;

public abstract class LevelAbstractDataSource : MonoBehaviour
{
    public abstract int getGroupCount();
    public abstract int[] getLevels(int group);
    public abstract int getLevelType(int level);
    public abstract string getLevelAdditionalString(int level, string additional, string defVal);
    public abstract string getLevelTitle(int level);
    public abstract int getLevelAdditionalInt(int level, string additional, int defVal);
    public abstract void setLevelAdditionalInt(int level, string additional, int value);
    public abstract int getLevelState(int level);
    public abstract void startLevel(int levelId);
}
