/*
 * Plain holder for an actor's hit points, attack and defence values.
 */
using UnityEngine;
using UNetPkg;


public class ActorInfor
{
    public int mHp;
    public int OriginalHp;

    public float mAttack;
    public float mDefence;
}
