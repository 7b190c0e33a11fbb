/*
 * A persistent singleton that holds which cobrand applies, none by default.
 */
using UnityEngine;

public class WebManager : CustomUnitySingletonPersistent<WebManager>
{
    public enum Cobrands { none, fog, zensaVia, y8 }

    public Cobrands cobrand = Cobrands.none;
}
