using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Territory rules on the hex grid: capturing enclosed regions when a hex is placed, and freeing
/// groups cut off from a base when a building goes.
/// </summary>
public class Surround
{
    // Use this for initialization
    public Surround()
    {
    }

    /// <summary>
    /// Each differently owned neighbour, neutral included, starts its own flood fill with a fresh
    /// list. A region touching several neighbours can therefore be searched, and captured, more
    /// than once.
    /// </summary>
    public void SurroundCapture(HexComponent Hex)
    {
        //Loop through neighbors. If a neighbor has a different Owner, attempt
        //to find a path to the edge of the board
        HexComponent[] neighbors = Hex.Neighbors;

        //Loop through neighbors
        int i;
        for(i = 0; i < neighbors.Length; ++i)
        {
            //If a neighbor has a different owner from the owner of the hex just placed
            if(neighbors[i].Owner != Hex.Owner)
            {
                //Establish a list of HexComponents (tiles) to store the search information
                List<HexComponent> searched = new List<HexComponent>();

                //Add the current neighbor to the searched list, since it has just been searched
                searched.Add(neighbors[i]);

                //Recursively search to edges of board
                //If false is returned, then the group of neighbors can be captured
                if(!this.SearchToEdge(neighbors[i], searched, Hex.Owner))
                {
                    //Search List and surround
                    int j;
                    for(j = 0; j < searched.Count; ++j)
                    {
                        // The flag is set before CaptureHex so it is already in place while the
                        // capture runs.
                        searched[j].surround = true;
                        searched[j].CaptureHex(Hex.Owner);
                    }
                }
            }
        }
    }

    //Returns true if a path to edge could be found, false otherwise
    //Custom search because hexes being searched are not neccesarily
    //finding paths to each other
    private bool SearchToEdge(HexComponent Hex, List<HexComponent> searched, Team owns)
    {
        //Obtain board width and height
        int width  = HexGridController.Instance.width;
        // Besides the board border, the two fixed cells (5,10) and (25,10) count as escape points,
        // so a region touching either is never captured.
        int height = HexGridController.Instance.height;

        //The hex itself may already stand on an edge (or a base)
        if(Hex.x == 0 || Hex.x == width - 1 || Hex.y == 0 || Hex.y == height - 1
                    || (Hex.x == 5 && Hex.y == 10) || (Hex.x == 25 && Hex.y == 10))
        {
            return true;
        }

        //Get neighbors of Hex being passed in
        HexComponent[] neighbors = Hex.Neighbors;

        //Look at the neighbors of current Hex
        int i;
        // Depth-first fill over every hex not owned by the placing team. The shared list both
        // stops revisits and becomes the capture set. Recursion depth can reach the region's size,
        // and List.Contains makes the cost grow quadratically with it.
        for(i = 0; i < Hex.Neighbors.Length; ++i)
        {
            //Save current neighbor
            HexComponent neighbor = Hex.Neighbors[i];

            //If current neighbor is different from that of the team
            //looking to be surrounded, and it has not been searched, search it.
            //Neighbors matching the team being surrounded are searched twice
            //and result in a poorer time complexity
            if(neighbor.Owner != owns && !searched.Contains(neighbor))
            {
                //Add current neighbor (will be checked imminently)
                searched.Add(neighbor);

                //If an edge is reached, we can search no more
                if(neighbor.x == 0 || neighbor.x == width - 1 || neighbor.y == 0
                            || neighbor.y == height - 1 || (neighbor.x == 5 && 
                                neighbor.y == 10) || (neighbor.x == 25 && neighbor.y == 10))
                {
                    // Same test as at the top of the call, made here so the fill stops without
                    // recursing into the neighbour.
                    return true;
                }

                //If we still haven't reached an edge...keep searching
                if(this.SearchToEdge(neighbor, searched, owns))
                {
                    return true;
                }
            }
        }
        // False means every reachable hex is in the list and none of them escapes, so the list is
        // exactly the enclosed region.
        return false;
    }

    //Called when a building is destroyed
    public void TerritoryCut(HexComponent Hex)
    {
        //Loop through all neighbors
        HexComponent[] neighbors = Hex.Neighbors;

        int i;
        // Neighbours of the destroyed building's owner and neutral neighbours are skipped. Each
        // other team's group that can no longer reach a base cell turns neutral.
        for(i = 0; i < neighbors.Length; ++i)
        {
            //If a different owner is found (and the owner is not null since null
            //is the neutral team)
            if(neighbors[i].Owner != Hex.Owner && neighbors[i].Owner != null)
            {
                //Get a list ready to search
                List<HexComponent> searched = new List<HexComponent>();

                //Add the current hex
                searched.Add(neighbors[i]);

                if(!this.CanReachBase(neighbors[i], searched))
                {
                    //Free the hexes/remove ownership
                    int j;
                    for(j = 0; j < searched.Count; ++j)
                    {
                        // Runs only after a failed search, when the list holds the whole connected
                        // group.
                        searched[j].Owner = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows only hexes with the same owner as the current hex, which by induction is the
    /// starting hex's owner. True as soon as either base cell is reached, whoever stands there.
    /// </summary>
    public bool CanReachBase(HexComponent Hex, List<HexComponent> searched)
    {
        //The base itself reaches its base
        if((Hex.x == 5 && Hex.y == 10) || (Hex.x == 25 && Hex.y == 10))
        {
            return true;
        }

        //Get neighbors
        HexComponent[] neighbors = Hex.Neighbors;

        //Iterate through neighbors
        int i;
        for(i = 0; i < Hex.Neighbors.Length; ++i)
        {
            HexComponent neighbor = Hex.Neighbors[i];
            if(Hex.Owner == neighbor.Owner && !searched.Contains(neighbor))
            {
                searched.Add(neighbor);
                if((neighbor.x == 5 && neighbor.y == 10) || (neighbor.x == 25 && 
                                neighbor.y == 10))
                {
                    return true;
                }
                if(this.CanReachBase(neighbor, searched))
                {
                    return true;
                }
            }
        }
        // On false the list holds the complete connected same-owner group.
        return false;
    }
}
