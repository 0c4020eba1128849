-- Record of the invoices sent to the online invoice API (one row per invoice header).
CREATE TABLE [dbo].[NavOnlineSzamla] (
    [bizfej]     INT           NOT NULL PRIMARY KEY,
    [szamlaszam] NVARCHAR (32) NULL,
    [tranzid]    NVARCHAR (50) NULL,
    [allapot]    NVARCHAR (20) NULL,
    [kuldve]     DATETIME      NULL
);
