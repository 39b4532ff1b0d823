-- Esquema de la base de datos miniERP (modulo Calrevo Gym Control): las tablas y columnas que
-- usa el SQL del programa, con los datos de partida de paises, tipos de contacto y bancos.

CREATE TABLE Pais (
    IdPais int NOT NULL PRIMARY KEY,
    Descripcion nvarchar(100) NULL
);

CREATE TABLE TipoContacto (
    idTipoContacto int NOT NULL PRIMARY KEY,
    tipoContacto nvarchar(50) NULL
);

CREATE TABLE EntidadBancaria (
    id bigint NOT NULL PRIMARY KEY,
    nombreEntidad nvarchar(100) NULL
);

CREATE TABLE Persona (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    dni nvarchar(20) NULL,
    nombre nvarchar(50) NULL,
    apellido nvarchar(100) NULL,
    direccion nvarchar(150) NULL,
    poblacion nvarchar(50) NULL,
    provincia nvarchar(50) NULL,
    codigoPostal nvarchar(10) NULL,
    fechaNacimiento datetime NULL,
    sexo nvarchar(1) NULL,
    fotografia varbinary(8000) NULL,
    idPais int NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE Contacto (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    idTipoContacto int NOT NULL,
    contacto nvarchar(100) NULL,
    observaciones nvarchar(255) NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE PersonaContactos (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    orden int NOT NULL,
    idPersona bigint NOT NULL,
    idContacto bigint NOT NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE CuentaBancaria (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    idEntidadBancaria bigint NULL,
    sucursal nvarchar(50) NULL,
    IBAN nvarchar(34) NULL,
    swift nvarchar(11) NULL,
    observaciones nvarchar(255) NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE Empresa (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    nombre nvarchar(100) NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE EmpresaPersona (
    mandt smallint NOT NULL,
    idEmpresa bigint NOT NULL,
    idPersona bigint NOT NULL,
    PRIMARY KEY (mandt, idEmpresa, idPersona)
);

CREATE TABLE Alumno (
    mandt smallint NOT NULL,
    idPersona bigint NOT NULL,
    fechaAlta datetime NULL,
    activo bit NOT NULL,
    fechaInicioActividad datetime NULL,
    tarifaMensual decimal(10,2) NOT NULL,
    registraCuentaBancaria bit NOT NULL,
    idCuentaBancaria bigint NULL,
    idPersonaPadre bigint NULL,
    observaciones nvarchar(255) NULL,
    PRIMARY KEY (mandt, idPersona)
);

CREATE TABLE AlumnoAccesos (
    mandt smallint NOT NULL,
    id bigint IDENTITY(1,1) NOT NULL,
    fechaHora datetime NOT NULL,
    idPersona bigint NOT NULL,
    idTipo nvarchar(1) NULL,
    PRIMARY KEY (mandt, id)
);

CREATE TABLE AlumnoCobroCargo (
    mandt smallint NOT NULL,
    idCobroCargo bigint IDENTITY(1,1) NOT NULL,
    fechaCobroCargo datetime NOT NULL,
    idPersona bigint NOT NULL,
    idPagador bigint NULL,
    tipoCobroCargo nvarchar(1) NULL,
    importeHaber decimal(10,2) NOT NULL,
    importeDebe decimal(10,2) NOT NULL,
    concepto nvarchar(35) NULL,
    observaciones nvarchar(255) NULL,
    IBAN nvarchar(34) NULL,
    PRIMARY KEY (mandt, idCobroCargo)
);

CREATE TABLE AlumnoMensualidades (
    idPersona bigint NOT NULL,
    idMensualidad int NOT NULL,
    pagado bit NOT NULL
);

INSERT INTO Pais (IdPais, Descripcion) VALUES (1, 'España');
INSERT INTO Pais (IdPais, Descripcion) VALUES (2, 'Francia');
INSERT INTO Pais (IdPais, Descripcion) VALUES (3, 'Portugal');
INSERT INTO Pais (IdPais, Descripcion) VALUES (4, 'Andorra');

INSERT INTO TipoContacto (idTipoContacto, tipoContacto) VALUES (1, 'Teléfono');
INSERT INTO TipoContacto (idTipoContacto, tipoContacto) VALUES (2, 'Móvil');
INSERT INTO TipoContacto (idTipoContacto, tipoContacto) VALUES (3, 'Correo electrónico');

INSERT INTO EntidadBancaria (id, nombreEntidad) VALUES (1, 'Banco de la Comarca');
INSERT INTO EntidadBancaria (id, nombreEntidad) VALUES (2, 'Caja Rural del Valle');
