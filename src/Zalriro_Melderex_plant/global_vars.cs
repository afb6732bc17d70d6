/*
 * An empty class; it declares no members and holds no state.
 */
using UnityEngine;

public class global_vars {
};
