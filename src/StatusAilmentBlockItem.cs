/*
 * A status block that keeps the base's empty Begin and End, so it has no effect.
 */
using UnityEngine;

public class StatusAilmentBlockItem : StatusAilmentBlock
{
}
