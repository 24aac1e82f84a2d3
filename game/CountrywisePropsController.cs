/*
 * Picks the sky and batsman jersey textures for the current round when the scene starts, and gives
 * the same texture to every sky and batsman material.
 */
using UnityEngine;

public class CountrywisePropsController : MonoBehaviour
{
    //Sky
    public Texture2D[] allSkyTextures;
    public Material skyMat;
    public Material skyMat2;

    //Batsmendress
    public Texture2D[] batsmanJersyList;
    public Material batsmanMaterial1;
    public Material batsmanMaterial2;
    public Material batsmanMaterial3;
    void Start()
    {
        // Round 1 maps to index 0 and round 3 to index 2. The upper bound equals the value, so
        // only the lower bound of 0 ever takes effect.
        int idx = Mathf.Clamp(GameManager.GetCurrentRoundNumber() - 1, 0, GameManager.GetCurrentRoundNumber() - 1);
        skyMat.mainTexture = allSkyTextures[idx];
        skyMat2.mainTexture = allSkyTextures[idx];

        batsmanMaterial1.mainTexture = batsmanJersyList[idx];
        batsmanMaterial2.mainTexture = batsmanJersyList[idx];
        batsmanMaterial3.mainTexture = batsmanJersyList[idx];
    }
    void Update()
    {

    }
}
