/*
 * Displays one level task: a tinted icon showing whether it is done, a description taken from the
 * text table, and an enemy icon for type-3 templates. Clicking it pops up the stored description,
 * along with the template icon when one is set.
 */
using UNetPkg;
using System;
using UnityEngine;

public class UITaskItem : MonoBehaviour
{
    public UISprite icon;

    public UILabel desc;

    public UISprite success;

    public UISprite SpriteEnemyIcon;

    private string descText;

    private string monsterIconName;

    public void IniteTaskItem(int taskid, bool hasGet, bool musicLevel = false)
    {
        // Black marks a task not yet achieved; white marks one already achieved.
        icon.color = ((!hasGet) ? Color.black : Color.white);
        TaskTemplate template = ProxyManager.taskProxy.GetTemplateById(taskid);
        // template.Text must hold a numeric text id; it is parsed and cast to TEXT_DEFINES.ID.
        string description = Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Text));
        if (musicLevel)
        {
            // Music levels strip line breaks so the description fits on one line.
            description = description.Replace("\n", string.Empty);
        }
        if (desc != null)
        {
            desc.text = description;
        }
        descText = description;
        monsterIconName = template.Icon;
        // Hidden first so a reused item does not keep the icon left over from a previous task.
        if (SpriteEnemyIcon != null)
        {
            SpriteEnemyIcon.gameObject.SetActive(value: false);
        }
        if (template.Type == 3 && SpriteEnemyIcon != null)
        {
            SpriteEnemyIcon.spriteName = template.Icon;
            SpriteEnemyIcon.gameObject.SetActive(value: true);
        }
    }

    public void OnBtnClick()
    {
        Debug.Log(descText);
        // The icon name comes from every template type, not only type 3, so any non-empty icon
        // selects the popup with an icon.
        if (string.IsNullOrEmpty(monsterIconName))
        {
            UIUtility.PopupConfirm(descText, null);
        }
        else
        {
            UIUtility.PopupConfirmWithIcon(descText, monsterIconName);
        }
    }
}
