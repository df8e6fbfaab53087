/*
 * Keeps a list of pets and a current pet, and steps through the list in a loop for previous and
 * next selection. The constructor leaves pets null, so it must be assigned before AddPet or either
 * stepping method runs.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;

public class PetGameDataProxy
{
    public List<PetData> pets;
    public PetData curPet;
    public PetGameDataProxy()
    {
    }


    public void AddPet(int templateid)
    {
        pets.Add(new PetData(templateid));
    }


    public void RemovePet(PetData data)
    {
        pets.Remove(data);
    }

    public void SetCurPet(PetData data)
    {
        // Setting the current pet also reloads the hero through OperateManager.
        curPet = data;
        OperateManager.GetSingleton().LoadHero();
    }


    /// <summary>
    /// Wraps around, so the first pet gives the last. A pet not in the list gives the first, and an
    /// empty list throws.
    /// </summary>
    public PetData GetPreviousPet(PetData data)
    {
        int index = 0;
        for(int i=0; i<pets.Count; i++)
        {
            if(pets[i] == data)
            {
                if(i-1 >= 0)
                {
                    index = i - 1;
                }
                else
                {
                    index = pets.Count - 1;
                }

                break;
            }
        }

        return pets[index];
    }


    /// <summary>
    /// The last pet gives the first, and a pet not found also gives the first.
    /// </summary>
    public PetData GetNextPet(PetData data)
    {
        int index = 0;
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i] == data)
            {
                if (i + 1 >= pets.Count)
                {
                    index = 0;
                }
                else
                {
                    index = i+1;
                }

                break;
            }
        }

        return pets[index];
    }
}
