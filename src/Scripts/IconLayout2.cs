/*
 * Places the icons supplied by a LevelAbstractDataSource2 on the same object as its children, laid
 * out on a grid that fills either rows or columns first.
 */
using UnityEngine;

public class IconLayout2 : MonoBehaviour
{
    LevelAbstractDataSource2 levelDataSource;
    public int columnsCount;//кол-во колонок
    public int rowsCount;//кол-во строк
    public float xDistance;
    public float yDistance;
    public bool isVertical;

    // Use this for initialization
    void Start()
    {
        refresh();
    }

    public void refresh()
    {
        levelDataSource = GetComponent<LevelAbstractDataSource2>();

        int size = levelDataSource.getIconCount();
        for (int c = 0; c < size; c++)
        {
            Transform tr = levelDataSource.getIcon(c);
            tr.transform.parent = transform;
            tr.transform.localPosition = getPosition(c);
        }
    }

    Vector2 getPosition(int i)
    {
        // Vertical fills rows of columnsCount left to right, horizontal fills columns of
        // rowsCount; index 7 with 3 gives grid cell (1,2) or (2,1), scaled by xDistance and
        // yDistance.
        if (isVertical)
            return new Vector2((i % columnsCount) * xDistance, (i / columnsCount) * yDistance);
        else
            return new Vector2((i / rowsCount) * xDistance, (i % rowsCount) * yDistance);
    }
}

public abstract class LevelAbstractDataSource2 : MonoBehaviour
{
    public abstract int getIconCount();
    public abstract Transform getIcon(int level);
}
