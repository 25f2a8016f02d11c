/// <summary>
/// Explicit codes zero to three: shadow, POM, both, or both plus material.
/// </summary>
public enum EImproveType
{ 
    Apply_Shadow_Only = 0,
    Apply_POM_Only = 1,
    Apply_Shadow_POM = 2,
    Apply_Shadow_POM_Material = 3
}
