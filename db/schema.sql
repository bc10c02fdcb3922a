-- The product database's deployment log; the product version is its latest entry.
CREATE TABLE DBDeploymentLog (
    DBDeploymentLogId serial PRIMARY KEY,
    ReleaseMajorNumber integer NOT NULL,
    ReleaseMinorNumber integer NOT NULL,
    ReleaseRevisionNumber integer NOT NULL,
    ReleaseBuildNumber integer NOT NULL,
    DeployedOn timestamp NOT NULL DEFAULT now()
);

CREATE VIEW vDBDeploymentLogLastEntry AS
    SELECT * FROM DBDeploymentLog ORDER BY DBDeploymentLogId DESC LIMIT 1;

-- The entry of this schema's own deployment.
INSERT INTO DBDeploymentLog (ReleaseMajorNumber, ReleaseMinorNumber, ReleaseRevisionNumber, ReleaseBuildNumber)
    VALUES (11, 0, 0, 0);
