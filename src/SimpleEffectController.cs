/*
 * Creates effects by name under this object and destroys the ones still alive when this controller
 * is destroyed. Only effects made by Add are tracked.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes simple effects by name ("Effect/" + name) under its object and removes them with it.
/// </summary>
public class SimpleEffectController : MonoBehaviour
{
    private List<SimpleEffect> mEffects = new List<SimpleEffect>();

    public SimpleEffect Add(string name)
    {
        GameObject prefab = Resources.Load<GameObject>("Effect/" + name);
        // A missing prefab still yields an empty object named after the effect, which then gets a
        // SimpleEffect, so Add never returns null.
        GameObject obj = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(name);
        obj.name = name;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        SimpleEffect effect = obj.GetComponent<SimpleEffect>();
        if (effect == null)
        {
            effect = obj.AddComponent<SimpleEffect>();
        }
        mEffects.Add(effect);
        return effect;
    }

    void OnDestroy()
    {
        for (int i = 0; i < mEffects.Count; i++)
        {
            // An entry stays in the list after its effect destroys itself (SimpleEffect does this
            // when a hide-on-over animation ends); Unity's null comparison skips such entries.
            if (mEffects[i] != null)
            {
                Destroy(mEffects[i].gameObject);
            }
        }
        mEffects.Clear();
    }
}
