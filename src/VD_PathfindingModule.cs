/*
 * Gathers the energy generators and receivers in the loaded scene once per level and forwards
 * pathfinding requests to them. InitializeLevel has to be called first; until then the arrays are
 * null and the other methods throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_PathfindingModule
{		
    private VD_EnergyGenerator[] generators;
    private VD_EnergyReciever[] recievers;
    private List<VD_EnergyGenerator> generatorsLeft = new List<VD_EnergyGenerator>();
    
    /// <summary>
    /// Copies the scene search results into typed arrays, and also appends each generator to
    /// generatorsLeft.
    /// </summary>
    public void InitializeLevel()
    {       
        //generators
        Object[] generatorsFound = Object.FindObjectsOfType(typeof(VD_EnergyGenerator));
        generators = new VD_EnergyGenerator[generatorsFound.Length];
        int counter = 0;
        foreach (Object o in generatorsFound)
        {
            generators[counter] = (VD_EnergyGenerator)o;
            generatorsLeft.Add((VD_EnergyGenerator)o);
            counter++;
        }

        //recievers
        Object[] recieversFound = Object.FindObjectsOfType(typeof(VD_EnergyReciever));
        recievers = new VD_EnergyReciever[recieversFound.Length];
        counter = 0;
        foreach (Object o in recieversFound)
        {
            recievers[counter] = (VD_EnergyReciever)o;
            counter++;
        }
    }

    /// <summary>
    /// Restarts pathfinding on every enabled generator; disabled ones are left as they are.
    /// </summary>
    public void ReactivatePathfinding()
    {
        for (int i = 0; i < generators.Length; i++)
        {
            if (generators[i].IsEnabled())
            {
                generators[i].RestartPathFinding();
            }
        }
    }

    /// <summary>
    /// Matches on Unity's instance ID, so the argument must come from GetInstanceID. With no match
    /// nothing happens, and a disabled match is skipped.
    /// </summary>
    public void ReactivatePathfinding(int generatorId)
    {
        for (int i = 0; i < generators.Length; i++)
        {
            if (generators[i].GetInstanceID() == generatorId && generators[i].IsEnabled())
            {
                generators[i].RestartPathFinding();
            }
        }
    }

    /// <summary>
    /// Every receiver checks the removed quad. The two variants differ only in which receiver
    /// method they call.
    /// </summary>
    public void CheckIfElectricityPathHasBeenCut(VD_Quad electricityRemoved)
    {
        for (int i = 0; i < recievers.Length; i++)
        {
            recievers[i].CheckIfElectricityPathHasBeenCut(electricityRemoved);
        }
    }

    public void CheckIfElectricityPathHasBeenCutOutside(VD_Quad electricityRemoved)
    {
        for (int i = 0; i < recievers.Length; i++)
        {
            recievers[i].CheckIfElectricityPathHasBeenCutOutside(electricityRemoved);
        }
    }    
    
    public void NextPathfind()
    {        
    }
}
