using UnityEngine;

// Scene parts that GameController holds and calls nothing of.
public class FogOfWar : MonoBehaviour { }

public class BuildSaver : MonoBehaviour { }

public class Pointer : MonoBehaviour { }

public class SimpleFader : MonoBehaviour { }

public class HealthBarResources : MonoBehaviour { }
