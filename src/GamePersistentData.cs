/*
 * Holds one player's saved career state as a Unity-serializable object. Every field is marked
 * SerializeField so Unity's serializer can write and restore it, and the rest of the game reads
 * and changes it through the wrapping properties. Most integer and float setters pass the incoming
 * value through ClampToPositive from the imported numeric extensions before storing it. Entrenador
 * and Aficion are also capped at 100 when written, while Potencia, Precision and Resistencia keep
 * any stored value and cap it at 100 only when read. Two DateTime values are stored as ToBinary
 * longs and converted back on every get, and Liderazgo is computed on each read from Entrenador
 * and Aficion.
 */
using Extensions2.System.Numeric;
using System;
using UnityEngine;

[Serializable]
public class GamePersistentData
{
    /// <summary>
    /// Read and written through the Iniciado property, which stores any bool as given.
    /// </summary>
    [SerializeField]
    private bool empezado;

    /// <summary>
    /// Read and written through the Tutorial property.
    /// </summary>
    [SerializeField]
    private bool primerPartido;

    [SerializeField]
    private bool tutorialTienda;

    /// <summary>
    /// A freshly constructed instance starts with Jornada at 1 rather than 0.
    /// </summary>
    [SerializeField]
    private int jornada = 1;

    [SerializeField]
    private int jornadasSinEventos;

    /// <summary>
    /// Unity does not serialize DateTime, so this and leaveTime are kept as DateTime.ToBinary() and
    /// read back through their properties.
    /// </summary>
    [SerializeField]
    private long tiempoCuentaAtras;

    [SerializeField]
    private DateTime tiempoEmpiezaComprado;

    [SerializeField]
    private int tiempoComprado;

    [SerializeField]
    private bool ilimitado;

    [SerializeField]
    private bool extraExtra;

    [SerializeField]
    private bool traspasado;

    [SerializeField]
    private bool addFree;

    [SerializeField]
    private float multiplicadorSueldo;

    [SerializeField]
    private bool plusEntrenador;

    [SerializeField]
    private bool plusAficion;

    [SerializeField]
    private bool plusEntrenos;

    [SerializeField]
    private bool plusEventos;

    [SerializeField]
    private string name;

    [SerializeField]
    private int dorsalDerecha;

    [SerializeField]
    private int dorsalIzquierda;

    [SerializeField]
    private string liga;

    [SerializeField]
    private int edad;

    [SerializeField]
    private int team;

    [SerializeField]
    private int stamina;

    [SerializeField]
    private int coins;

    [SerializeField]
    private int gainedCoins;

    [SerializeField]
    private int diamonds;

    [SerializeField]
    private float liderazgo;

    [SerializeField]
    private float entrenador;

    [SerializeField]
    private float aficion;

    [SerializeField]
    private bool suplente;

    [SerializeField]
    private bool capitan;

    /// <summary>
    /// These three fields are public, so code that assigns them directly stores the value as is and
    /// skips the ClampToPositive step of their properties. The getters still cap what they return
    /// at 100.
    /// </summary>
    [SerializeField]
    public int potencia;

    [SerializeField]
    public int precision;

    [SerializeField]
    public int resistencia;

    [SerializeField]
    private string textura;

    [SerializeField]
    private string botas;

    [SerializeField]
    private GameObject cuerpo;

    [SerializeField]
    private GameObject pelo;

    [SerializeField]
    private Color color;

    [SerializeField]
    private int totalPases;

    [SerializeField]
    private int totalGoals;

    [SerializeField]
    private int totalAsist;

    [SerializeField]
    private int totalMatch;

    [SerializeField]
    private int totalWin;

    [SerializeField]
    private bool pocionEnergia;

    [SerializeField]
    private bool pocionPotencia;

    [SerializeField]
    private bool pocionPrecision;

    [SerializeField]
    private bool pocionResistencia;

    [SerializeField]
    private bool affinityCoach;

    [SerializeField]
    private bool affinityFans;

    /// <summary>
    /// A freshly constructed instance starts with PeloIndex at 1.
    /// </summary>
    [SerializeField]
    private int peloIndex = 1;

    [SerializeField]
    private bool notificationReward;

    /// <summary>
    /// Holds LeaveTime as a ToBinary long, in the same way as tiempoCuentaAtras.
    /// </summary>
    [SerializeField]
    private long leaveTime;

    public int PeloIndex
    {
        get { return this.peloIndex; }
        set { this.peloIndex = value; }
    }

    [SerializeField]
    public bool Iniciado
    {
        get { return this.empezado; }
        set { this.empezado = value; }
    }

    public bool Tutorial
    {
        get { return this.primerPartido; }
        set { this.primerPartido = value; }
    }

    public bool TutorialTienda
    {
        get { return this.tutorialTienda; }
        set { this.tutorialTienda = value; }
    }

    public int Jornada
    {
        get { return this.jornada; }
        set { this.jornada = value.ClampToPositive(); }
    }

    public int JornadasSinEventos
    {
        get { return this.jornadasSinEventos; }
        set { this.jornadasSinEventos = value.ClampToPositive(); }
    }

    /// <summary>
    /// DateTime.ToBinary encodes the Kind together with the ticks, so a UTC or local value written
    /// here comes back from the getter with the same Kind.
    /// </summary>
    public DateTime TiempoCuentaAtras
    {
        get { return DateTime.FromBinary(this.tiempoCuentaAtras); }
        set { this.tiempoCuentaAtras = value.ToBinary(); }
    }

    public DateTime TiempoEmpiezaComprado
    {
        get { return this.tiempoEmpiezaComprado; }
        set { this.tiempoEmpiezaComprado = value; }
    }

    public int TiempoComprado
    {
        get { return this.tiempoComprado; }
        set { this.tiempoComprado = value; }
    }

    public bool TiempoIlimitado
    {
        get { return this.ilimitado; }
        set { this.ilimitado = value; }
    }

    public bool ExtraExtra
    {
        get { return this.extraExtra; }
        set { this.extraExtra = value; }
    }

    public bool Traspasado
    {
        get { return this.traspasado; }
        set { this.traspasado = value; }
    }

    public bool AddFree
    {
        get { return this.addFree; }
        set { this.addFree = value; }
    }

    public float XSueldo
    {
        get { return this.multiplicadorSueldo; }
        set { this.multiplicadorSueldo = value.ClampToPositive(); }
    }

    public bool PlusEntrenador
    {
        get { return this.plusEntrenador; }
        set { this.plusEntrenador = value; }
    }

    public bool PlusAficion
    {
        get { return this.plusAficion; }
        set { this.plusAficion = value; }
    }

    public bool PlusEntrenos
    {
        get { return this.plusEntrenos; }
        set { this.plusEntrenos = value; }
    }

    public bool PlusEventos
    {
        get { return this.plusEventos; }
        set { this.plusEventos = value; }
    }

    public string Nombre
    {
        get { return this.name; }
        // ToString is called on the incoming string, so assigning null throws a
        // NullReferenceException instead of storing null. Liga behaves the same way, while Textura
        // and Botas store null unchanged.
        set { this.name = value.ToString(); }
    }

    public int DorsalDerecha
    {
        get { return this.dorsalDerecha; }
        set { this.dorsalDerecha = value.ClampToPositive(); }
    }

    public int DorsalIzquierda
    {
        get { return this.dorsalIzquierda; }
        set { this.dorsalIzquierda = value.ClampToPositive(); }
    }

    public string Liga
    {
        get { return this.liga; }
        set { this.liga = value.ToString(); }
    }

    public int Edad
    {
        get { return this.edad; }
        set { this.edad = value.ClampToPositive(); }
    }

    public int Team
    {
        get { return this.team; }
        set { this.team = value.ClampToPositive(); }
    }

    public int Stamina
    {
        get { return this.stamina; }
        set { this.stamina = value.ClampToPositive(); }
    }

    public int Coins
    {
        get { return this.coins; }
        set { this.coins = value.ClampToPositive(); }
    }

    public int GainedCoins
    {
        get { return this.gainedCoins; }
        set { this.gainedCoins = value.ClampToPositive(); }
    }

    public int Diamantes
    {
        get { return this.diamonds; }
        set { this.diamonds = value.ClampToPositive(); }
    }

    public float Entrenador
    {
        get { return this.entrenador; }
        set
        {
            // Clamped in two stages: ClampToPositive first, then anything at or above 100 becomes
            // 100, so 130 stores 100 and 100 stays 100. Unlike Potencia, the cap is applied to the
            // stored field, so later reads and arithmetic start from the capped value.
            this.entrenador = value.ClampToPositive();
            if (this.entrenador >= 100f)
            {
                this.entrenador = 100f;
            }
        }
    }

    /// <summary>
    /// Aficion follows the same two-stage rule as Entrenador, so its stored value also never
    /// exceeds 100.
    /// </summary>
    public float Aficion
    {
        get { return this.aficion; }
        set
        {
            this.aficion = value.ClampToPositive();
            if (this.aficion >= 100f)
            {
                this.aficion = 100f;
            }
        }
    }

    public bool AffinityCoach
    {
        get { return this.affinityCoach; }
        set { this.affinityCoach = value; }
    }

    public bool AffinityFans
    {
        get { return this.affinityFans; }
        set { this.affinityFans = value; }
    }

    public float Liderazgo
    {
        // Recomputed on every read as the mean of the two stored values: entrenador 80 and aficion
        // 60 give (80 + 60) / 2 = 70. Because both setters cap at 100, values written through the
        // properties keep this result at or below 100. Changing either one changes Liderazgo with
        // no further call.
        get { return (this.entrenador + this.aficion) / 2f; }
    }

    public bool Suplente
    {
        get { return this.suplente; }
        set { this.suplente = value; }
    }

    public bool Capitan
    {
        get { return this.capitan; }
        set { this.capitan = value; }
    }

    public int Potencia
    {
        // The cap to 100 applies on read only. After setting 130, the field keeps 130 and this
        // getter returns 100. Subtracting 20 through the property starts from that 100 and
        // stores 80.
        get
        {
            if (potencia >= 100)
                return 100;
            return this.potencia;
        }
        set { this.potencia = value.ClampToPositive(); }
    }

    public int Precision
    {
        // Uses the same read-time cap as Potencia: a stored 150 reads as 100, and the field keeps
        // 150 until it is written again.
        get
        {
            if (precision >= 100)
                return 100;
            return this.precision;
        }
        set { this.precision = value.ClampToPositive(); }
    }

    public int Resistencia
    {
        // Resistencia follows the same read-time cap, so the serialized field can differ from what
        // this getter reports once it has been set above 100.
        get
        {
            if (resistencia >= 100)
                return 100;
            return this.resistencia;
        }
        set { this.resistencia = value.ClampToPositive(); }
    }

    public string Textura
    {
        get { return this.textura; }
        set { this.textura = value; }
    }

    public string Botas
    {
        get { return this.botas; }
        set { this.botas = value; }
    }

    public GameObject Cuerpo
    {
        get { return this.cuerpo; }
        set { this.cuerpo = value; }
    }

    public GameObject Pelo
    {
        get { return this.pelo; }
        set { this.pelo = value; }
    }

    public Color Color
    {
        get { return this.color; }
        set { this.color = value; }
    }

    /// <summary>
    /// The five career counters below all store their values through ClampToPositive. An update
    /// such as TotalGoals += 1 reads the field and writes the sum back through that step.
    /// </summary>
    public int TotalPases
    {
        get { return this.totalPases; }
        set { this.totalPases = value.ClampToPositive(); }
    }

    public int TotalGoals
    {
        get { return this.totalGoals; }
        set { this.totalGoals = value.ClampToPositive(); }
    }

    public int TotalAsistencias
    {
        get { return this.totalAsist; }
        set { this.totalAsist = value.ClampToPositive(); }
    }

    public int TotalPartidos
    {
        get { return this.totalMatch; }
        set { this.totalMatch = value.ClampToPositive(); }
    }

    public int TotalGanados
    {
        get { return this.totalWin; }
        set { this.totalWin = value.ClampToPositive(); }
    }

    public bool PocionEnergia
    {
        get { return this.pocionEnergia; }
        set { this.pocionEnergia = value; }
    }

    public bool PocionPotencia
    {
        get { return this.pocionPotencia; }
        set { this.pocionPotencia = value; }
    }

    public bool PocionPrecision
    {
        get { return this.pocionPrecision; }
        set { this.pocionPrecision = value; }
    }

    public bool PocionResistencia
    {
        get { return this.pocionResistencia; }
        set { this.pocionResistencia = value; }
    }

    public bool NotificationReward
    {
        get { return notificationReward; }
        set { notificationReward = value; }
    }

    public DateTime LeaveTime
    {
        // A field that was never written holds 0, which FromBinary turns into DateTime.MinValue. A
        // save with no recorded leave time therefore reads back as that earliest date rather than
        // failing.
        get { return DateTime.FromBinary(leaveTime); }
        set { leaveTime = value.ToBinary(); }
    }
}
