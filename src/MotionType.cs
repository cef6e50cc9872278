using UnityEngine;

// Not a MonoBehaviour!

// Reference in script with MotionType.[name]

[System.Serializable]
public enum MotionType { 
    /// <summary>
    /// WalkCycle is the zero default when serialized.
    /// </summary>
    WalkCycle,
    Grounded
};
