using UnityEngine;
using System.Collections.Generic;

// Collects a team's resources from its sources and hands them out to its drains.
public class ResourceManager
{
    private int dispersalRate;
    private int stockpile;
    private int rate;
    private List<ResourceSource> sources;
    private List<ResourceDrain> drains;

    public ResourceManager(int dispersalRate)
    {
        this.dispersalRate = dispersalRate;
        this.sources = new List<ResourceSource>();
        this.drains = new List<ResourceDrain>();
    }

    public int ResourceStockpile
    {
        get { return this.stockpile; }
    }

    //What came in less what was handed out in the last Update
    public int ResourceRate
    {
        get { return this.rate; }
    }

    public void AddSource(ResourceSource source)
    {
        this.sources.Add(source);
    }

    public void RemoveSource(ResourceSource source)
    {
        this.sources.Remove(source);
    }

    public void AddDrain(ResourceDrain drain)
    {
        this.drains.Add(drain);
    }

    public void RemoveDrain(ResourceDrain drain)
    {
        this.drains.Remove(drain);
    }

    public void Update()
    {
        int income = 0;
        foreach (ResourceSource source in new List<ResourceSource>(this.sources))
            income += source.ProvideResources();
        this.stockpile += income;

        //Iterate over a copy: a drain may remove itself or others while receiving
        int spent = 0;
        foreach (ResourceDrain drain in new List<ResourceDrain>(this.drains))
        {
            if (!this.drains.Contains(drain)) continue;
            int amount = Mathf.Min(this.dispersalRate, this.stockpile);
            this.stockpile -= amount;
            spent += amount;
            drain.ReceiveResources(amount);
        }
        this.rate = income - spent;
    }
}
