using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info representativa de cada jugador que será guardada como PlayerPrefs, para que sea pública la clase y las variables.
/// </summary>
public class PlayerInfo
{
    public PlayerMenuPrincipal.PlayerType playerType;
    public string name;
    public int position;
    public string diceSelected;
}

/// <summary>
/// One player slot in the main menu: off, CPU or human toggles, a name field and a dice picker.
/// </summary>
public class PlayerMenuPrincipal : MonoBehaviour
{
    public enum PlayerType
    {
        OFF,
        CPU,
        Player
    }
    
    public int                      playerPosition;
    
    public Toggle                   desactivado;
    public Toggle                   cpu;
    public Toggle                   player;
    
    public string                   defaultPlayerName = string.Empty;
    
    public InputField               inputField;
    public DiceScrollList           scrollList;

    public GameObject               candadoGameobject;

    public delegate void groupChangeHandler();
    /// <summary>
    /// Static, so one event covers every slot. It is raised only when a toggle turns on, not when
    /// its partner turns off.
    /// </summary>
    public static event groupChangeHandler onToogleGroupChanged;

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so a disabled slot never raises
        // the shared event.
        cpu.onValueChanged.AddListener(ValueChanged);
        player.onValueChanged.AddListener(ValueChanged);
        desactivado.onValueChanged.AddListener(ValueChanged);
    }

    private void OnDisable()
    {
        cpu.onValueChanged.RemoveListener(ValueChanged);
        player.onValueChanged.RemoveListener(ValueChanged);
        desactivado.onValueChanged.RemoveListener(ValueChanged);
    }

    private void ValueChanged(bool changed)
    {
        if(changed && onToogleGroupChanged != null)
        {
            onToogleGroupChanged();
        }
        
    }

    public PlayerType GetPlayerType()
    {
        // A visible lock overrides the toggles, so a locked slot counts as off whatever is
        // selected.
        if (candadoGameobject != null && candadoGameobject.activeInHierarchy)
        {
            return PlayerType.OFF;
        }
        // Si el toggle "desactivado" está seleccionado, devuelve OFF (el jugador no se creará)
        if (desactivado.isOn) { 
            return PlayerType.OFF;
        }
        // Si el toggle CPU está activo, devuelve CPU (el jugador será controlado por la máquina). El otro toggle será automáticamente el jugador.
        if (cpu.isOn)
        {
            return PlayerType.CPU;
        }
        // El toggle del jugador no hace falta verificarlo, pues es el único (ya que el desactivado se ha mirado anteriormente).
        return PlayerType.Player;
    }

    /// <summary>
    /// Retorna un objeto PlayerInfo con la información de esta instancia de PlayerMenuPrincipal, para guardar el estado del menú.
    /// </summary>
    /// <returns>El objeto con la info guardada.</returns>
    public PlayerInfo getPlayerInfo()
    {
        // diceSelected is null when the picker holds no dice.
        PlayerInfo info = new PlayerInfo
        {
            playerType = GetPlayerType(),
            name = inputField.text,
            position = playerPosition,
            diceSelected = scrollList.GetSelectedDiceID()
        };
        return info;
    }
}
