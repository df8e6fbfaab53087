/*
 * Holds no state or behaviour; its constructor does nothing.
 */
using Logic;
using UnityEngine;

public class LotteryGameDataProxy 
{
    public LotteryGameDataProxy()
    {

    }
}
