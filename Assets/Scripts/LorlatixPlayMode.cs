/// <summary>
/// An enum of two play modes, Direct and Fade.
/// </summary>
public enum LorlatixPlayMode { Direct, Fade }
