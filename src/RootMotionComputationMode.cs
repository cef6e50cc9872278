/*
 * Chooses the root motion computed: Z translation only, X and Z, or translation with rotation.
 */
using UnityEngine;

public enum RootMotionComputationMode { 
	ZTranslation,
	XZTranslation,
	TranslationAndRotation
};
