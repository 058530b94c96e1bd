/*
 * Holds one plant's settings: a ten-slot array of phase lengths, plus attack and reload loop
 * counts, ammo count, dispersion and attack period, which are filled by the constructor.
 */
using UnityEngine;

public class PlantParameter {

    // lvl parameters
    public float[] phaseLength = new float[10];


    // plant parameters used in lvl
    public int attackLoopCount;
    public int reloadLoopCount;
    public int ammoCount;
    public float ammoDispersion;
    public float attackLoopPeriod;

    public PlantParameter (int attackLoopCount, int reloadLoopCount, int ammoCount, float ammoDispersion, float attackLoopPeriod) {
        this.attackLoopCount = attackLoopCount;
        this.reloadLoopCount = reloadLoopCount;
        this.ammoCount = ammoCount;
        this.ammoDispersion = ammoDispersion;
        this.attackLoopPeriod = attackLoopPeriod;
    }

    /// <summary>
    /// All five values are zero here, and phaseLength still gets its own zeroed array of 10.
    /// </summary>
    public PlantParameter () : this (0, 0, 0, 0f, 0f) { }
}
