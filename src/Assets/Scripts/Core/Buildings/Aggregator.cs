using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An Aggregator spends stockpiled resources to wear down and capture hexes within three rings of
/// its own hex.
/// </summary>
public class Aggregator : Building
{
    /// <summary>
    /// Extra financial resources the building stocks up is then used to capture 
    /// resistance less tiles around it and expand it's influence.
    /// 
    /// To run, this building must be powered by Circuits
    /// </summary>
    const int HEX_CAPTURE_RADIUS = 3;

    /// <summary>
    /// Cost in resources to build the building
    /// </summary>
    const float BUILDING_COST = 100;

    /// <summary>
    /// Cost in resources to take one hex around it
    /// </summary>
    const float HEX_CAPTURE_COST = 30;

    //Amount of stockpiled resources
    float stockpile;
    //Keeps track of what hexes to be captured on the border of where it can capture
    //Set in OnConstruct
    List<HexComponent> withinRange;

    /// <summary>
    /// Placed at half scale and raised one unit above its hex.
    /// </summary>
    public override void OnPlaced()
    {
        //Set Name
        obj.name = "Aggregator [" + hex.x + ", " + hex.y + "]";

        //Adjust rotation
        obj.transform.eulerAngles = new Vector3(0, 0, 0);
        //Scale
        obj.transform.localScale = new Vector3(.5f, .5f, .5f);
        //Adjust positions
        obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 1, obj.transform.position.z);
    }

    public override void OnConstructed()
    {
        //Reset to start fresh (this is called when it's done building)
        stockpile = 0;
        //Get all possible neighbors
        withinRange = new List<HexComponent>();
        // The first ring is added without an owner check. Hexes we already own are skipped later,
        // in OnReceiveResources.
        withinRange.AddRange(hex.Neighbors);
        // Each pass adds one more ring, so radius 3 gives the direct neighbors plus two outer
        // rings. Nearer rings come first in the list, so capture works outward.
        for (int i = 1; i < HEX_CAPTURE_RADIUS; i++)
        {
            // The count is taken once per pass, so hexes added during a pass are expanded only in
            // the next one.
            for (int j = 0, count = withinRange.Count; j < count; j++)
            {
                HexComponent c = withinRange[j];
                foreach (HexComponent n in c.Neighbors)
                {
                    if (!withinRange.Contains(n))
                        if (n.Owner != team)
                            withinRange.Add(n);
                }
            }
        }

    }

    public override void OnReceiveResources(float amount)
    {
        //Stock resources up to the cost limit
        stockpile += amount;
        // The check is strict, so a stockpile of exactly 30 waits for more. Example: stockpile 70
        // on a hex with resistance 50. The first pass leaves resistance 20 and stockpile 40. The
        // second captures the hex and leaves 10.
        while (stockpile > HEX_CAPTURE_COST && withinRange.Count > 0)
        {
            //Take the next hex in line
            HexComponent current = withinRange[0];
            // The hex is taken out of the list. An owned hex is dropped for good and costs no
            // stockpile, because continue skips the deduction.
            withinRange.RemoveAt(0);
            //Permanently remove from withinRange
            if (current.Owner != null) //If the hex is owned already , the start process again
                continue;
            //Reduce its resistance
            current.Resistance -= HEX_CAPTURE_COST;
            if (current.Resistance <= 0)
            {
                current.CaptureHex(team);
                // Resistance can drop below zero, so it is clamped back to 0 after capture.
                current.Resistance = 0;
            }
            else
            {
                //Put it back at the front of the line
                withinRange.Insert(0, current);
            }
            //Check for end of influence
            //Reduce building count
            if (withinRange.Count == 0)
            {
                // Once nothing is left in range, the building is removed from the team's building
                // list.
                team.RemoveBuilding(this);
            }
            stockpile -= HEX_CAPTURE_COST;
        }
    }

    protected override GameObject GetModelPrefab()
    {
        return Resources.Load("Models/Aggregator2") as GameObject;
    }

    protected override float GetConstructionCost()
    {
        return BUILDING_COST;
    }

    /// <summary>
    /// Expects at least two child renderers: the first gets the building color, the second the unit
    /// color. When constructed, materials must line up with the renderers by index.
    /// </summary>
    protected override void SetYourOwnColors(bool constructed)
    {

        //Get Materials
        var renderers = obj.GetComponentsInChildren<Renderer>();

        if (constructed)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material = materials[i];
            }
        }
        else
        {
            foreach (Renderer rend in renderers)
            {
                // Before construction, every part uses the hologram material and is then tinted
                // below.
                rend.material = Resources.Load("Materials/AndromedaSystem/Hologram3") as Material;
            }
        }

        //Set building color
        renderers[0].material.color = team.BuildingColor;

        //Set unit color
        renderers[1].material.color = team.UnitColor;
    }
}
