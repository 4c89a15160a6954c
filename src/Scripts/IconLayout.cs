/*
 * Shows the levels of one group as a grid of buttons and slides between groups with the next and
 * previous buttons. Start picks a starting group from the level states and builds its container at
 * the center slot. nextGroup and prevGroup build the neighbouring group off to one side and
 * animate both containers through SmothMover; onMovingFinish then destroys the old container and
 * re-enables navigation. Level buttons carry their level id as tag, which ButtonClick passes to
 * the data source's startLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconLayout : MonoBehaviour, iButtonListener
{
    public Transform[] groupPrefabs = new Transform[0];
    public ButtonScript[] prefabs;
    private LevelAbstractDataSource levelDataSource;

    public Vector2 iconSize;
    public ButtonScript nextGroupButton;
    public ButtonScript prevGroupButton;

    public float[] xCoordinates;
    /// <summary>
    /// Three slots: index 1 is where the shown group rests, while 0 and 2 are the positions groups
    /// slide to or come from.
    /// </summary>
    public Transform[] sliceCoordinates;
    public float yDistance;

    Transform buttonContainer;

    public SoundPlayerScript sound;
    public int slideSoundId;

    // Use this for initialization
    void Start()
    {
        SpriteRenderer r= (SpriteRenderer)FindObjectOfType(typeof(SpriteRenderer));
        print("----------"+r);
        if (nextGroupButton != null)
            nextGroupButton.listener = this;
        if (prevGroupButton != null)
            prevGroupButton.listener = this;

        levelDataSource = GetComponent<LevelAbstractDataSource>();

        // Walks forward past groups whose levels are all unlocked, stopping at the first group
        // with a locked level or at the last group; if that group's very first level is locked, it
        // steps back one. Example: groups 0 and 1 fully open and group 2 starting locked gives
        // group 1.
        group = 0;
        int gActive;
        while (true)
        {
            gActive = isGroupActive();
            if (gActive > 0 || group >= levelDataSource.getGroupCount() - 1)
                break;
            group++;
        }
        if (gActive == 2)
            group--;

        print("group=" + group + "     levelDataSource.getGroupCount()=" + levelDataSource.getGroupCount());

        buttonContainer = loadLevels(sliceCoordinates[1].position);
        initNextPrevButtons();
    }

    /// <summary>
    /// Returns 2 when the group's first level is locked (state -1), 1 when some unlocked levels
    /// come before a locked one, and 0 when no level is locked, including an empty group.
    /// </summary>
    int isGroupActive()
    {
        int ret = 2;

        int[] levels = levelDataSource.getLevels(group);
        for (int c = 0; c < levels.Length; c++)
        {
            int levelState = levelDataSource.getLevelState(levels[c]);
            if (levelState != -1)
            {
                ret = 1;
                continue;
            }
            return ret;
        }
        return 0;
    }

    Transform loadLevels(Vector2 coords)
    {
        Transform parent;
        // Container prefabs repeat by group index modulo their count; without any, an empty
        // GameObject serves as the container.
        if (groupPrefabs.Length > 0)
        {
            parent = ((Transform)Instantiate(groupPrefabs[group % groupPrefabs.Length], coords, Quaternion.identity));
        }
        else
        {
            parent = new GameObject().transform;
        }
        parent.parent = transform;
        parent.position = coords;

        int[] levels = levelDataSource.getLevels(group);

        ButtonScript[] buttons = new ButtonScript[levels.Length];

        for (int c = 0; c < levels.Length; c++)
        {
            // Buttons fill rows of xCoordinates.Length columns, each row yDistance lower; with
            // three x values, button 4 takes xCoordinates[1] in the second row.
            Vector2 npos = new Vector2(parent.position.x + transform.position.x + xCoordinates[c % xCoordinates.Length], parent.position.y + transform.position.y - yDistance * (c / xCoordinates.Length));

            ButtonScript prefab = prefabs[levelDataSource.getLevelType(levels[c])];
            buttons[c] = (ButtonScript)Instantiate(prefab, npos, Quaternion.identity);
            int levelState = levelDataSource.getLevelState(levels[c]);
            // State -1 means locked: the button shows icon 0 and is inactive; any other state is
            // used directly as the icon index.
            if (levelState == -1)
            {
                buttons[c].setIcon(0);
                buttons[c].setActive(false);
            }
            else
            {
                buttons[c].setIcon(levelState);
                buttons[c].setActive(true);
            }
            buttons[c].transform.parent = parent;
            buttons[c].listener = this;
            buttons[c].buttonTag = levels[c];

            // Every button prefab needs a descendant named TitleText with a Text component,
            // otherwise this line throws a NullReferenceException.
            findChildRecurcively(buttons[c].transform, "TitleText").GetComponent<Text>().text = levelDataSource.getLevelTitle(levels[c]);
        }
        return parent;
    }

    /// <summary>
    /// Depth-first search that checks each child before descending into it and returns the first
    /// match, or null.
    /// </summary>
    Transform findChildRecurcively(Transform tr, string childName)
    {
        Transform o = null;
        for (int c = 0; c < tr.childCount; c++)
        {
            Transform t = tr.GetChild(c);
            if (t.name.Equals(childName))
            {
                return t;
            }
            else
            {
                o = findChildRecurcively(t, childName);
                if (o != null)
                    return o;
            }
        }
        return o;
    }

    int group;

    public void nextGroup()
    {
        sound.playSound(slideSoundId);
        // Both navigation buttons stay inactive until the slide ends, so no second slide can start
        // while one is running.
        prevGroupButton.setActive(false);
        nextGroupButton.setActive(false);
        group = (group + 1) % levelDataSource.getGroupCount();
        Transform newContainer = loadLevels(sliceCoordinates[2].position);

        SmothMover.instance.add(buttonContainer, sliceCoordinates[1].position, sliceCoordinates[0].position, 0.5f);
        SmothMover.instance.add(newContainer, sliceCoordinates[2].position, sliceCoordinates[1].position, 0.5f, onMovingFinish);
    }

    public void prevGroup()
    {
        sound.playSound(slideSoundId);
        prevGroupButton.setActive(false);
        nextGroupButton.setActive(false);
        group--;
        if (group < 0)
            group = levelDataSource.getGroupCount() - 1;
        Transform newContainer = loadLevels(sliceCoordinates[0].position);

        SmothMover.instance.add(buttonContainer, sliceCoordinates[1].position, sliceCoordinates[2].position, 0.5f);
        SmothMover.instance.add(newContainer, sliceCoordinates[0].position, sliceCoordinates[1].position, 0.5f, onMovingFinish);
    }

    void onMovingFinish(SmothMover.Mover m)
    {
        buttonContainer.parent = null;
        Destroy(buttonContainer.gameObject);
        buttonContainer = m.obj;
        initNextPrevButtons();
    }



    void initNextPrevButtons()
    {
        nextGroupButton.setActive(levelDataSource.getGroupCount() - 1 > group);
        prevGroupButton.setActive(group > 0);
    }

    public void ButtonClick(iTagable tagable)
    {
        if (tagable == nextGroupButton)
            nextGroup();
        else if (tagable == prevGroupButton)
            prevGroup();
        else
            levelDataSource.startLevel(tagable.getTag());
    }
}
